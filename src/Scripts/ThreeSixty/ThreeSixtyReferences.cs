/*
 * Scene-wide holder of particle prefabs, colours and tuning numbers, reached through the static
 * Instance set in Awake.
 */
using UnityEngine;

namespace ThreeSixty {

    public class ThreeSixtyReferences : MonoBehaviour {

        public static ThreeSixtyReferences Instance;

        public GameObject explossionParticle;
        public GameObject hitParticle;
        public GameObject bonusPoint;
        public Color[] blinkColors;
        public Color finalColor;
        public int MAX_SPIKE_PER_REGION = 8;
        public int MAX_SPIKE_SCORE = 100;
        public int MIN_SPIKE_PER_REGION = 2;
        public int NUMBER_OF_REGION = 4;
        public int MIN_GAP_BETWEEN_SPIKE_SET = 3;
        public int SURPRISE_SPIKE_LENGTH = 3;
        public int[,] SURPRISE_STEP = { { 10, 24 }, { 7, 60 }, { 6, 90 }, { 5, 115 }, { 3, 135 } };
        public int EASE_LIMIT = 10;

        /// <summary>
        /// Static, so the blink colour cycle carries on across callers and scene reloads.
        /// </summary>
        public static int index;

        private void Awake() {
            Instance = this;
        }

        public Color GetSequenceBlinkColor() {
            // Returns the colours in order and wraps: with three colours, calls give index 0, 1,
            // 2, 0.
            Color currentColor = blinkColors[index];
            index++;
            if (index >= blinkColors.Length) {
                index = 0;
            }
            return currentColor;
        }
    }
}
