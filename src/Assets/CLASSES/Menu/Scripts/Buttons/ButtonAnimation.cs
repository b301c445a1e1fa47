/*
 * Shrinks the button to 0.9 scale over 0.1s while pressed and restores it on release, using
 * DOTween on unscaled time so it still animates when Time.timeScale is 0.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonAnimation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public RectTransform rect;

    /// <summary>
    /// Runs in the editor when the component is added or reset; RequireComponent ensures the Button
    /// lookup finds one.
    /// </summary>
    private void Reset()
    {
        // Default references
        rect = gameObject.GetComponent<RectTransform>();

        // Change button transition by default so there will be no color tween
        GetComponent<UnityEngine.UI.Button>().transition = Selectable.Transition.None;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        rect.DOScale(0.9f, 0.1f).SetEase(Ease.OutQuad).SetUpdate(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        rect.DOScale(1f, 0.1f).SetEase(Ease.OutQuad).SetUpdate(true);
    }
}
