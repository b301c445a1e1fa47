/*
 * Fills one daily gift box with its currency amount and can pulse its size with a DOTween loop.
 * OnEnable records the transform's scale, and OnDisable kills the tween and restores that scale,
 * so a box enabled again later starts from its resting size.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is attached on giftBox
/// </summary>
public class GiftBox : MonoBehaviour
{
    public GiftType giftType; // Set these on the children GifttoxDX
    public Transform giftTransform; //SET

    // Referenced on GifttoxDX children
    public Image giftBoxBgImage;
    public Image giftBoxStarIcon;
    public Text giftBoxStarText;
    public Text giftBoxDayText;
    public Image giftDoneImage;

    private Tween scaleTween;
    private Vector3 originalScale;

    private float amount = 1.1f;
    private float duration = 0.6f;

    private void OnEnable()
    {
        // Each day type reads the amount at its own day number, Day1 at index 1 through Day7 at
        // index 7; index 0 is not read here.
        if(giftType == GiftType.Day1)
        {
            giftBoxStarText.text = GiftManager.CURRENCY_GIFT_AMOUNTS[1].ToString();
        }
        else if (giftType == GiftType.Day2)
        {
            giftBoxStarText.text = GiftManager.CURRENCY_GIFT_AMOUNTS[2].ToString();
        }
        else if (giftType == GiftType.Day3)
        {
            giftBoxStarText.text = GiftManager.CURRENCY_GIFT_AMOUNTS[3].ToString();
        }
        else if (giftType == GiftType.Day4)
        {
            giftBoxStarText.text = GiftManager.CURRENCY_GIFT_AMOUNTS[4].ToString();
        }
        else if (giftType == GiftType.Day5)
        {
            giftBoxStarText.text = GiftManager.CURRENCY_GIFT_AMOUNTS[5].ToString();
        }
        else if (giftType == GiftType.Day6)
        {
            giftBoxStarText.text = GiftManager.CURRENCY_GIFT_AMOUNTS[6].ToString();
        }
        else if (giftType == GiftType.Day7)
        {
            giftBoxStarText.text = GiftManager.CURRENCY_GIFT_AMOUNTS[7].ToString();
        }
		originalScale = giftTransform.localScale;
    }

    /// <summary>
    /// Style effect on gift boxes
    /// </summary>
    public void PlayTween()
    {	
		originalScale = giftTransform.localScale;
        // Loops forever, yoyoing between the current scale and 1.1 times it over 0.6 s each way; a
        // box at scale 1 swings between 1 and 1.1.
        scaleTween = giftTransform.DOScale(originalScale * amount, duration).SetEase(Ease.OutQuad).SetLoops(-1, LoopType.Yoyo);
    }

    private void OnDisable()
    {
        scaleTween.Kill();
        giftTransform.localScale = originalScale;
    }
}
