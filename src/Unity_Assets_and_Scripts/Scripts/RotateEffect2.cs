/*
 * Swings a RectTransform endlessly between its starting rotation and amount degrees about local Z,
 * optionally ignoring Time.timeScale.
 */
using DG.Tweening;
using UnityEngine;

public class RotateEffect2 : MonoBehaviour
{
    public bool isIndependentUpdate;

    public RectTransform rect;
    public float duration = 0.5f;
    public float amount = 30f;

    void Reset()
    {
        rect = GetComponent<RectTransform>();
    }

    void Start()
    {
        // SetUpdate(true) runs the tween on unscaled time, so it keeps moving while timeScale is
        // 0.
        if (!isIndependentUpdate)
        {
            rect.DOLocalRotate(PV.FORWARD * amount, duration).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
        else
        {
            rect.DOLocalRotate(PV.FORWARD * amount, duration).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).SetUpdate(true);
        }
    }
}
