/*
 * While enabled, fades a UI Image or Text back and forth between its current alpha and fadeAmount,
 * and restores full opacity on disable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FadeEffect : MonoBehaviour
{
    public float fadeAmount;
    public Image image;
    public Text text;
    public FadeType fadeType;
    Tween fadeTween;

    public float duration = 1f;
    public Ease ease = Ease.OutQuad;

    void Reset()
    {
        image = GetComponent<Image>();
        text = GetComponent<Text>();
    }

    void OnEnable()
    {
        // If fadeType matches neither case, no tween is created.
        switch (fadeType)
        {
            case FadeType.Image:
                // Yoyo with -1 loops goes to fadeAmount and back endlessly, each leg taking
                // duration seconds.
                fadeTween = image.DOFade(fadeAmount, duration).SetEase(ease).SetLoops(-1, LoopType.Yoyo);
                break;
            case FadeType.Text:
                fadeTween = text.DOFade(fadeAmount, duration).SetEase(ease).SetLoops(-1, LoopType.Yoyo);
                break;
        }
    }

    void OnDisable()
    {
        fadeTween.Kill();

        // A zero-duration fade snaps alpha to 1, so the next OnEnable starts its fade from opaque.
        if (image != null) { image.DOFade(1f, 0f); }
        if (text != null) { text.DOFade(1f, 0f); }
    }
}
