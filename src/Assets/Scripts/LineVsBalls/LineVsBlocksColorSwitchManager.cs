/*
 * Picks a new color-switch color index that differs from the current one, stores it in the shared
 * static currentColorIndex, and raises the color-switch event.
 */
using UnityEngine;

public class LineVsBlocksColorSwitchManager : MonoBehaviour
{
    public static LineVsBlocksColorSwitchManager Instance;

    public static int currentColorIndex;

    public static void CheckToSetColorChangeObstacle(int spawnCounter, LineVsBlocksPlatformView platformView)
    {
    }

    public static void SwitchToNextColor()
    {
        int _randomIndex = UnityEngine.Random.Range(0, ColorManager.colorSwitchColors.Length);

        // A repeat of the current index is bumped by one and wrapped; with 4 colors and current 3,
        // a roll of 3 becomes 4 % 4 = 0.
        if (_randomIndex == currentColorIndex)
        {
            _randomIndex++;
            _randomIndex = _randomIndex % ColorManager.colorSwitchColors.Length;
        }
        currentColorIndex = _randomIndex;
        LineVsBlocksEvents.OnColorSwitchObstacleHit();
    }
}
