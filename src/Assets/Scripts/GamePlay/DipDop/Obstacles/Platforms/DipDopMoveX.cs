/*
 * Moves the object back and forth along local x between its start and endValue without end, and
 * restores the start position when disabled.
 */
using UnityEngine;
using DG.Tweening;

public class DipDopMoveX : MonoBehaviour
{
    public DipDopSpikeSet spikeSet;

    Vector3 startPosition;
    public float endValue; //not endPosition
    public float duration;

    Tween moveXTween;

    private void Awake()
    {
        // Captured once in Awake, so each enable starts from the scene position.
        startPosition = transform.localPosition;
    }

    private void OnEnable()
    {
        moveXTween = transform.DOLocalMoveX(endValue , duration).SetEase(Ease.Linear).SetLoops(-1 , LoopType.Yoyo).OnStepComplete(()=> {
            // At each end of the yoyo, flips the sign of the RotateZ speed on the active spike's
            // first child.
            spikeSet.spikes[spikeSet.activeSpikeIndex].transform.GetChild(0).GetComponent<RotateZ>().rotateSpeed *= -1;
        });
    }

    private void OnDisable()
    {
        moveXTween.Kill();
        transform.localPosition = startPosition;
    }
}
