/*
 * Spins a RectTransform endlessly about local Z at constant speed, 180 degrees per duration
 * seconds.
 */
using DG.Tweening;
using UnityEngine;

public class RotateEffect : MonoBehaviour
{
    public float duration = 1f;
    public RectTransform rect;

    void Reset()
    {
        rect = GetComponent<RectTransform>();
    }

    void Start()
    {
        // LocalAxisAdd adds to the current rotation, so each Restart loop keeps turning.
        rect.DOLocalRotate(new Vector3(0f, 0f, 180f), duration, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }
}
