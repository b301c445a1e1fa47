/*
 * Moves a UI element back and forth with DOTween while enabled and restores it on disable. Awake
 * records the starting anchored position, OnEnable starts either an endless yoyo tween or a timed,
 * repeating out-and-back move, and OnDisable cancels the repeat, kills the current tween and puts
 * the position back.
 */
using DG.Tweening;
using UnityEngine;

public class MoveEffect : MonoBehaviour
{
    public RectTransform rect;
    public AxisConstraint axis;
    public float endValue;
    public bool isIndependentUpdate;
    public bool randomMove;

    Vector3 originalPosition;
    Tween moveTween;

    public float duration = 0.3f;
    public Ease ease = Ease.Linear;

    void Reset()
    {
        rect = GetComponent<RectTransform>();
    }

    void Awake()
    {
        // Read only once, so each disable restores this first position.
        originalPosition = rect.anchoredPosition3D;
    }

    void OnEnable()
    {
        if (randomMove)
        {
            // Starts after 0 to 0.5 s, then repeats every 2 to 3 s, with both values drawn once
            // per enable.
            InvokeRepeating("PlayRandomTween", UnityEngine.Random.Range(0f, 0.5f), UnityEngine.Random.Range(2f, 3f));
        }
        else
        {
            PlayNormalTween();
        }
    }

    void PlayRandomTween()
    {
        if (axis == AxisConstraint.X)
        {
            moveTween = rect.DOLocalMoveX(endValue, duration).SetEase(ease).SetUpdate(isIndependentUpdate).OnComplete(() =>
            {
                moveTween = rect.DOLocalMoveX(-endValue, duration).SetEase(ease).SetUpdate(isIndependentUpdate);
            });
        }
        else if (axis == AxisConstraint.Y)
        {

        }
    }

    void PlayNormalTween()
    {
        if (axis == AxisConstraint.X)
        {
            // A loop count of -1 means endless, and Yoyo plays each loop back in reverse.
            moveTween = rect.DOLocalMoveX(endValue, duration).SetEase(ease).SetLoops(-1, LoopType.Yoyo).SetUpdate(isIndependentUpdate);
        }
        else if (axis == AxisConstraint.Y)
        {
            moveTween = rect.DOLocalMoveY(endValue, duration).SetEase(ease).SetLoops(-1, LoopType.Yoyo).SetUpdate(isIndependentUpdate);
        }
    }

    void OnDisable()
    {
        CancelInvoke("PlayRandomTween");
        moveTween.Kill();
        rect.anchoredPosition3D = originalPosition;
    }
}
