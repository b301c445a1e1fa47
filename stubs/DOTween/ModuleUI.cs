// Stand-in for DOTween's UI module (DOTweenModuleUI): RectTransform.DOAnchorPosX and DOShakeAnchorPos,
// Image.DOFade and DOFillAmount, Text.DOFade.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Every method here that takes a snapping argument ignores it, unlike DOTween, which rounds
    /// the tweened values to whole numbers when snapping is true.
    /// </summary>
    public static class DOTweenModuleUI
    {
        // ---- RectTransform ----
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            ShortcutExtensions.To(target, () => target.anchoredPosition.x,
                x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration);

        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, Vector2 strength, int vibrato = 10, float randomness = 90,
            bool snapping = false, bool fadeOut = true) =>
            ShortcutExtensions.Shake(target, () => target.anchoredPosition, p => target.anchoredPosition = p, duration, strength, vibrato, fadeOut);

        // ---- Image ----
        public static Tweener DOFade(this Image target, float endValue, float duration) => Fade(target, endValue, duration);

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            ShortcutExtensions.To(target, () => target.fillAmount, f => target.fillAmount = f, Mathf.Clamp01(endValue), duration);

        // ---- Text ----
        public static Tweener DOFade(this Text target, float endValue, float duration) => Fade(target, endValue, duration);

        // The alpha alone: the colour's other channels stay what they are at each step.
        internal static Tweener Fade(Graphic target, float endValue, float duration) =>
            ShortcutExtensions.To(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
    }
}
