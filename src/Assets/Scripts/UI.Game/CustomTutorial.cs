/*
 * Pulses six tutorial images and labels by fading each one toward endValue in an endless loop
 * while the object is enabled. OnEnable starts the six tweens and keeps a handle to each, and
 * OnDisable uses those handles to kill them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CustomTutorial : MonoBehaviour
{
	public float duration = 1f;
	public LoopType loopType;

	[Range(0, 1)]
	public float endValue;

	public Image leftSprite;
	public Text tapHere1;
	public Text leftRotate;

	public Image rightSprite;
	public Text tapHere2;
	public Text rightRotate;

	private Tween leftSpriteTween;
	private Tween rightSpriteTween;
	private Tween tapHere1Tween;
	private Tween tapHere2Tween;
	private Tween leftRotateTween;
	private Tween rightRotateTween;

	void OnEnable ()
	{
		SetArtWork();
	}

	void OnDisable()
	{
		// Each enable makes six new tweens, so killing them here stops them from piling up across
		// repeated enable and disable cycles.
		leftSpriteTween.Kill();
		rightSpriteTween.Kill();
		tapHere1Tween.Kill();
		tapHere2Tween.Kill();
		leftRotateTween.Kill();
		rightRotateTween.Kill();
	}

	void SetArtWork()
	{
		// SetLoops(-1, loopType) loops forever: with Yoyo the alpha moves back and forth, and with
		// Restart it snaps back and fades again. Every tween waits 0.1 seconds before it starts.
		leftSpriteTween = leftSprite.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
		rightSpriteTween = rightSprite.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
		tapHere1Tween= tapHere1.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
		tapHere2Tween = tapHere2.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
		leftRotateTween = leftRotate.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
		rightRotateTween = rightRotate.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
	}
}
