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

	private Tween tween1;
	private Tween tween2;
	private Tween tween3;
	private Tween tween4;
	private Tween tween5;
	private Tween tween6;

	void OnEnable ()
	{
		SetArtWork();
	}

	void OnDisable()
	{
		tween1.Kill();
		tween2.Kill();
		tween3.Kill();
		tween4.Kill();
		tween5.Kill();
		tween6.Kill();
	}

	void SetArtWork()
	{
		tween1 = leftSprite.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
		tween2 = rightSprite.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
		tween3= tapHere1.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
		tween4 = tapHere2.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
		tween5 = leftRotate.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
		tween6 = rightRotate.DOFade(endValue, duration).SetDelay(0.1f).SetLoops(-1, loopType);
	}
}
