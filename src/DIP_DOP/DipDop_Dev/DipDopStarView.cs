/*
 * Animates a star pickup. Enabling the star restores its white color, centered sprite and
 * collider. CollectStar floats the sprite up by one unit while fading it over half a second, then
 * disables the object and adds one to the currency.
 */
using DG.Tweening;
using UnityEngine;

public class DipDopStarView : MonoBehaviour
{
	public SpriteRenderer starRenderer;

    public Transform starRendererTransform;

    public BoxCollider2D boxCollider;

    [ContextMenu("SetReferences")]
    private void SetReferences()
    {
        starRendererTransform = transform.GetChild(0);
        starRenderer = starRendererTransform.GetComponent<SpriteRenderer>();
        boxCollider = GetComponent<BoxCollider2D>();
    }

    private void OnEnable()
    {
        starRenderer.color = Color.white;
        starRendererTransform.localPosition = PV.V_0_0_0;

        if (!boxCollider.enabled)
        {
            boxCollider.enabled = true;
        }
    }

    public void CollectStar()
    {
        // The collider goes off first so the trigger cannot collect the same star again while the
        // animation plays.
        boxCollider.enabled = false;

        starRendererTransform.DOLocalMoveY(1f, 0.5f).SetEase(Ease.OutCubic).OnComplete(()=> {
            gameObject.SetActive(false);
        });
        starRenderer.DOFade(0f, 0.5f).SetEase(Ease.OutCubic);
        CurrencyManager.UpdateCurrency(1);
    }
}
