/*
 * Keeps the scene's obstacle boxes. It shows every box at Start, and on ChangeSet it asks each box
 * except currentActiveBox to change. It also caches the blink color from ThreeSixtyReferences for
 * other scripts to read.
 */
using UnityEngine;

namespace ThreeSixty
{
    public class ThreeSixtyObstacleManager : MonoBehaviour
    {
        public static ThreeSixtyObstacleManager Instance;

        public ThreeSixtyObstacleBox[] obstacleBox;

        private int obstacleBoxLength;

        public ThreeSixtyObstacleBox currentActiveBox;

        public Color blinkObstacleColor;
        void Awake()
        {
		
            // Only the first manager to wake becomes Instance; later ones keep running but cannot
            // be reached through it.
            if (Instance == null)
            {
                Instance = this;
            }
        }
        private void Start()
        {
            // The length is cached once at Start. Boxes added to the array afterward are neither
            // shown nor changed.
            obstacleBoxLength = obstacleBox.Length;
            ShowSets();
            blinkObstacleColor = ThreeSixtyReferences.Instance.GetSequenceBlinkColor();
        }

        private void ShowSets()
        {
            for (var i = 0; i < obstacleBoxLength; i++)
            {
                obstacleBox[i].Show();
            }
        }

        public void ChangeSet()
        {
            for (var i = 0; i < obstacleBoxLength; i++)
            {
                if (currentActiveBox == obstacleBox[i])
                    continue;
                obstacleBox[i].Change();
            }
        }
    }
}
