/*
 * Holds a platform's bar obstacles and hides the platform by deactivating its object.
 */
using UnityEngine;

public class DunkBallPlatformView : MonoBehaviour
{
    public DunkBallBarObstacle[] barObstacles;

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
