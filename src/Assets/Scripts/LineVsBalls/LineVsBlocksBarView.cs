/*
 * Colors a bar red or white on enable, blinks it between red and white on demand, and squashes it
 * briefly on a hit. OnDisable stops the blink, restores the scale and clears the red flag, so a
 * reused bar starts white at its own scale unless it is marked again.
 */
using DG.Tweening;
using UnityEngine;

public class LineVsBlocksBarView : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    public bool isRandomRedBar;

    private static readonly Color normalColor = Color.white;
    /// <summary>
    /// Red with blue at 120/255, about 0.47.
    /// </summary>
    private static readonly Color redColor = new Color(1, 0, (120 / 255f), 1);

    private float hitColorLerpTime = 0.1f;

    private Vector3 originalScale;

    Tween blinkTween;

    private void Awake()
    {
        originalScale = transform.localScale;
    }

    private void OnEnable()
    {
        //The platform manager marks the bar before activating its platform
        spriteRenderer.color = isRandomRedBar ? redColor : normalColor;
    }

    private void OnDisable()
    {
        blinkTween.Kill();
        transform.localScale = originalScale;
        isRandomRedBar = false;
    }

    public void DoBlink()
    {
        blinkTween.Kill();
        spriteRenderer.color = redColor;
        // Loops forever, going from red to white and back every 0.1 s, until another DoBlink or
        // OnDisable kills it.
        blinkTween = spriteRenderer.DOColor(normalColor, hitColorLerpTime).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    public void DoHit()
    {
        SoundManager.PlaySound(SoundManager.Instance.sound_lvb_lineHit);

        transform.DOScale(new Vector3(originalScale.x * 1.1f, originalScale.y * 0.9f, originalScale.z), 0.1f).OnComplete(() => {
            transform.DOScale(originalScale, 0.1f);
        });
    }
}
