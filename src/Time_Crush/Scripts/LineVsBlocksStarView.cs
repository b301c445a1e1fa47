/*
 * Pops a collected star: ShowEffect grows the sprite to three times its size while fading it out
 * over 0.35 seconds, then deactivates the object, and OnEnable restores scale and white color so
 * the star looks fresh when reactivated.
 */
using DG.Tweening;
using UnityEngine;

public class LineVsBlocksStarView : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    Vector3 spriteRendererOriginalScale;

    Ease ease = Ease.OutCubic;

    float tweenTime = 0.35f;

    private void Awake()
    {
        spriteRendererOriginalScale = spriteRenderer.transform.localScale;
    }

    private void Reset()
    {
        // The default reference is the first child's first child.
        spriteRenderer = transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        spriteRenderer.transform.localScale = spriteRendererOriginalScale;
        spriteRenderer.color = Color.white;
    }

    public void ShowEffect()
    {
        spriteRenderer.transform.DOScale(spriteRendererOriginalScale * 3f, tweenTime).
            SetEase(ease).
            OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        spriteRenderer.DOFade(0f, tweenTime).
            SetEase(ease);
    }
}
