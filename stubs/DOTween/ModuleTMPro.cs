// Stand-in for DOTween Pro's TextMesh Pro shortcuts (ShortcutExtensionsTMPText): TMP_Text.DOFade.
using TMPro;

namespace DG.Tweening
{
    public static class ShortcutExtensionsTMPText
    {
        public static Tweener DOFade(this TMP_Text target, float endValue, float duration) => DOTweenModuleUI.Fade(target, endValue, duration);
    }
}
