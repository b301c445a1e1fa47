/*
 * Rocks the transform about Z between rotateEndAmount and rotateStartAmount while enabled,
 * starting from rotateEndAmount. Either Tween chains the two legs into an endless cycle, or
 * TweenInvoke runs one out-and-back cycle per fixed interval. OnDisable kills both tweens and
 * cancels the repeat.
 */
using UnityEngine;
using DG.Tweening;

public class RotateRepeat : MonoBehaviour
{
    Transform _transform;
    public Ease ease;
    public RotateMode rotateMode;
    public bool useInvokeRepeating;
    public float rotateStartAmount = 45f;
    public float rotateEndAmount = -45f;
    public float tweenDuration = 5f;
    
    Tween tween1, tween2;

    void OnEnable()
    {
        _transform = transform;
        _transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, rotateEndAmount));
		if(useInvokeRepeating)
		{
			// The interval is drawn once per enable; with tweenDuration 5 it lies between 10 and
			// 25 seconds, never shorter than the 10-second cycle.
			InvokeRepeating("TweenInvoke", 0f, Random.Range(tweenDuration * 2f, tweenDuration * 5f));
		}
		else
		{
			Tween();
		}
    }

    void Tween()
    {
        tween1 = _transform.DORotate(new Vector3(0f, 0f, rotateStartAmount), tweenDuration, rotateMode).SetEase(ease).OnComplete(() => 
		{
			tween2 = _transform.DORotate(new Vector3(0f, 0f, rotateEndAmount), tweenDuration, rotateMode).SetEase(ease).OnComplete(() => 
			{
				// Restarting from the second leg's completion loops until OnDisable kills the
				// running tween.
				Tween();
			});
		});
    }
	
	void TweenInvoke()
	{
		tween1 = _transform.DORotate(new Vector3(0f, 0f, rotateStartAmount), tweenDuration, rotateMode).SetEase(ease).OnComplete(() => 
		{
			// There is no OnComplete here; the next InvokeRepeating call starts the next cycle.
			tween2 = _transform.DORotate(new Vector3(0f, 0f, rotateEndAmount), tweenDuration, rotateMode).SetEase(ease);
		});
	}

    void OnDisable()
    {
        tween1.Kill();
        tween2.Kill();
		CancelInvoke();
    }
}
