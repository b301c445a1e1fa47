/*
 * Holds the ThreeSixty rocket-mode counters and decides, with a random roll, whether a rocket
 * pickup should be offered.
 */
using UnityEngine;
namespace ThreeSixty
{
    public class ThreeSixtyRocketManager : MonoBehaviour
    {
        public static ThreeSixtyRocketManager Instance;
        public static bool isInRocketMode;
        public int currentHitInRocketMode;
        public int maxHitToDisableRocketMode = 7;
        public int intervalToGetRocketMode = 5;
        public int currentIntervalToGetRocketMode;
        public int currentRocketMode;

        private void Awake()
        {
            Instance = this;
            // The static flag would otherwise keep its value from an earlier scene.
            isInRocketMode = false;
        }

        public bool IsToShowRocketMode()
        {
            // The upper bound is exclusive, so this gives 0 to 4 and a 1 in 5 chance. With an
            // interval of 5, the counter must reach at least 6, outside level mode, with no rocket
            // active or pending.
            int value = Random.Range(0, 5);

            if (value == 0 && !isInRocketMode && currentRocketMode <= 0 && !LevelManager.IsInLevel && currentIntervalToGetRocketMode > intervalToGetRocketMode)
                return true;
            else
                return false;
        }
    }
}
