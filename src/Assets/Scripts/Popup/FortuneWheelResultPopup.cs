/*
 * Shows the fortune wheel result on enable: it reads the prize type and sprite from
 * FortuneWheelView's static state, so those must be set before the popup is activated, then shows
 * the matching holder and plays the glow-and-particle reveal that disabling resets.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FortuneWheelResultPopup : MonoBehaviour
{
    public Text titleText;
    public Text descriptionText;

    [Header("Holder References")]
    public GameObject currencyPrizeHolder;
    public GameObject characterPrizeHolder;

    public Image resultCharacterImage;

    public GameObject resultParticle;
    public Transform bgGlowTransform;

    private void Awake()
    {
        bgGlowTransform.localScale = PV.V_0_0_0;
        resultParticle.SetActive(false);
    }

    private void OnEnable()
    {
        // Both holders are hidden first, so a prize type that is neither currency nor character
        // leaves neither shown.
        currencyPrizeHolder.SetActive(false);
        characterPrizeHolder.SetActive(false);

        if (FortuneWheelView.currentPrizeType == PrizeType.CurrencyPrize)
        {
            currencyPrizeHolder.SetActive(true);
        }

        else if (FortuneWheelView.currentPrizeType == PrizeType.CharacterPrize)
        {
            // The character image takes the wheel's current prize sprite.
            resultCharacterImage.sprite = FortuneWheelView.currentPrizeSprite;
            characterPrizeHolder.SetActive(true);
        }

        PlayEffect();
    }

    private void OnDisable()
    {
        // Back to zero scale so the next enable grows the glow again.
        bgGlowTransform.localScale = PV.V_0_0_0;
        bgGlowTransform.gameObject.SetActive(false);
        resultParticle.SetActive(false);
    }

    private void PlayEffect()
    {
        bgGlowTransform.gameObject.SetActive(true);
        bgGlowTransform.DOScale(1f, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            resultParticle.SetActive(true);
        });
    }

    public void SetText(string title, string description)
    {
        if (titleText != null)
        {
            titleText.text = title;
        }

        if (descriptionText != null)
        {
            descriptionText.text = description;
        }
    }
}
