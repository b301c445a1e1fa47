/*
 * Exposes the scene camera through a static Instance, which is overwritten in Awake, so other
 * scripts can shake it or flash its background. It subscribes to GameEvents.OnGamePlay only while
 * enabled, and the handler is empty.
 */
using DG.Tweening;
using UnityEngine;

namespace ThreeSixty
{
    public class ThreeSixtyCamera : MonoBehaviour
    {
        public static ThreeSixtyCamera Instance;

        public Camera mainCamera;
        public Transform mainCameraTransform;

        private Color cameraColor = new Color(0.105882354f, 0.105882354f, 0.15555556f);

        private void Awake()
        {
            Instance = this;
        }

        private void OnEnable()
        {
            GameEvents.OnGamePlay += OnGamePlay;
        }

        private void OnDisable()
        {
            GameEvents.OnGamePlay -= OnGamePlay;
        }

        private void Start()
        {
        }

        private void OnGamePlay()
        {
        }

        public void ShakeCamera()
        {
            mainCameraTransform.DOShakePosition(0.5f, 0.1f);
        }

        public void FlashCamera()
        {
            // The background jumps to white and tweens back to the fixed cameraColor over 0.6 s.
            // The flash therefore ends on that color, regardless of what the background was
            // before.
            mainCamera.backgroundColor = Color.white;
            mainCamera.DOColor(cameraColor, 0.6f);
        }
    }
}
