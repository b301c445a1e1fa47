/*
 * Links a collider object to the ThreeSixtyObstacle and ThreeSixtyBlinkObstacle found on it or on
 * its parents. Reset fills both fields when the component is added or reset in the editor.
 */
using UnityEngine;

namespace ThreeSixty
{
    public class ThreeSixtyObstacleCollider : MonoBehaviour
    {
        public ThreeSixtyObstacle threeSixtyObstacle;
        public ThreeSixtyBlinkObstacle threeSixtyBlinkObstacle;

        private void Reset()
        {
            threeSixtyObstacle = transform.GetComponentInParent<ThreeSixtyObstacle>();
            threeSixtyBlinkObstacle = transform.GetComponentInParent<ThreeSixtyBlinkObstacle>();
        }
    }
}
