/*
 * Plays a star pickup effect. ShowEffect grows the sprite to three times its size and fades it out
 * over 0.35 seconds, then deactivates the object. OnEnable restores the scale and colour captured
 * in Awake, so a reused star starts fresh.
 */
using UnityEngine;
using DG.Tweening;
namespace ThreeSixty
{
    public class ThreeSixtyStar : MonoBehaviour
    {
        public Transform starTransform;
        public SpriteRenderer spriteRenderer;
        public BoxCollider2D boxCollider2D;

        private Vector3 spriteRendererOriginalScale;
        private Color spriteRendererOriginalColor;

        private Ease ease = Ease.OutCubic;
        private float tweenTime = 0.35f;

        private void Awake()
        {
            // These are captured once, before any tween changes them.
            spriteRendererOriginalScale = spriteRenderer.transform.localScale;
            spriteRendererOriginalColor = spriteRenderer.color;
        }

        private void OnEnable()
        {
            spriteRenderer.transform.localScale = spriteRendererOriginalScale;
            spriteRenderer.color = spriteRendererOriginalColor;
        }

        public void ShowEffect()
        {
            spriteRenderer.transform.DOScale(spriteRendererOriginalScale * 3f, tweenTime).SetEase(ease).OnComplete(() =>
            {
                // Only the scale tween deactivates the object. The fade runs for the same
                // duration.
                gameObject.SetActive(false);
            });

            spriteRenderer.DOFade(0f, tweenTime).SetEase(ease);
        }
    }
}
