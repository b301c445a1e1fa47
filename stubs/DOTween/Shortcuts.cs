// Stand-in for DOTween's shortcuts on engine components (ShortcutExtensions, DOTweenModuleSprite, DOTweenModuleAudio):
// Transform moves, scales, rotations, punch and shake, Camera.DOColor, SpriteRenderer.DOColor/DOFade, AudioSource.DOFade.
// The start value is read when the tween starts (after its delay), as DOTween does. Shakes are deterministic.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // ---- helpers shared by the modules ----
        internal static Tweener To(Object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float start = 0;
            return TweenManager.To(target, duration, () => start = getter(), e => setter(start + (endValue - start) * e));
        }

        internal static Tweener To(Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return TweenManager.To(target, duration, () => start = getter(), e => setter(start + (endValue - start) * e));
        }

        internal static Tweener To(Object target, Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            Color start = default;
            return TweenManager.To(target, duration, () => start = getter(),
                e => setter(new Color(start.r + (endValue.r - start.r) * e, start.g + (endValue.g - start.g) * e,
                    start.b + (endValue.b - start.b) * e, start.a + (endValue.a - start.a) * e)));
        }

        // Offsets from the start that die out and come back to zero at the end.
        internal static Tweener Shake(Object target, Func<Vector3> getter, Action<Vector3> setter, float duration, Vector3 strength, int vibrato, bool fadeOut)
        {
            Vector3 start = default;
            return TweenManager.To(target, duration, () => start = getter(), e =>
            {
                if (e >= 1) { setter(start); return; }
                float a = e * Math.Max(1, vibrato) * 2 * Mathf.PI, fade = fadeOut ? 1 - e : 1;
                setter(start + new Vector3(strength.x * Mathf.Sin(a), strength.y * Mathf.Cos(a), strength.z * Mathf.Sin(a * 0.5f)) * fade);
            }).SetEase(Ease.Linear);
        }

        internal static Tweener Punch(Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 start = default;
            return TweenManager.To(target, duration, () => start = getter(), e =>
            {
                float swing = e >= 1 ? 0 : Mathf.Sin(e * Math.Max(1, vibrato) * Mathf.PI) * (1 - e);
                if (swing < 0) swing *= Mathf.Clamp01(elasticity);
                setter(start + punch * swing);
            }).SetEase(Ease.Linear);
        }

        // ---- Camera ----
        public static Tweener DOColor(this Camera target, Color endValue, float duration) =>
            To(target, () => target.backgroundColor, c => target.backgroundColor = c, endValue, duration);

        // ---- Transform ----
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            To(target, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration);

        /// <summary>
        /// The snapping argument of these moves and of DOShakePosition is ignored, unlike DOTween,
        /// which rounds the values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            To(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            To(target, () => target.localPosition, p => target.localPosition = p, endValue, duration);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            To(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            To(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, () => target.localScale, s => target.localScale = s, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            To(target, () => target.localScale.y, y => { Vector3 s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode);

        // Fast: to the end angles by the shortest way; FastBeyond360: through every degree between the Euler angles;
        // LocalAxisAdd: endValue is an amount added around the local axes.
        static Tweener Rotate(Transform target, Func<Quaternion> getter, Action<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            Quaternion startRotation = default;
            Vector3 start = default, change = default;
            return TweenManager.To(target, duration, () =>
            {
                startRotation = getter();
                start = startRotation.eulerAngles;
                change = endValue - start;
                if (mode == RotateMode.Fast)
                    change = new Vector3(Mathf.DeltaAngle(start.x, endValue.x), Mathf.DeltaAngle(start.y, endValue.y), Mathf.DeltaAngle(start.z, endValue.z));
            }, e =>
            {
                if (mode == RotateMode.LocalAxisAdd) setter(startRotation * Quaternion.Euler(endValue * e));
                else setter(Quaternion.Euler(start + change * e));
            });
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            Punch(target, () => target.localScale, s => target.localScale = s, punch, duration, vibrato, elasticity);

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90,
            bool snapping = false, bool fadeOut = true) =>
            Shake(target, () => target.localPosition, p => target.localPosition = p, duration, new Vector3(strength, strength, 0), vibrato, fadeOut);
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            ShortcutExtensions.To(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            ShortcutExtensions.To(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
    }

    public static class DOTweenModuleAudio
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration) =>
            ShortcutExtensions.To(target, () => target.volume, v => target.volume = v, Mathf.Clamp01(endValue), duration);
    }
}
