/*
 * Plays a reveal effect each time the currency popup is enabled: the glow grows from zero scale,
 * then the particle turns on; disabling resets both so the next showing replays it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CurrencyPopup : MonoBehaviour
{
    public Text titleText;
    public Text descriptionText;

    public GameObject resultParticle;
    public Transform bgGlowTransform;

    private void Awake()
    {
        // Starts at zero scale so the first OnEnable tween grows it from nothing.
        bgGlowTransform.localScale = PV.V_0_0_0;
        resultParticle.SetActive(false);
    }

    private void OnEnable()
    {
        PlayEffect();
    }

    private void OnDisable()
    {
        bgGlowTransform.localScale = PV.V_0_0_0;
        bgGlowTransform.gameObject.SetActive(false);
        resultParticle.SetActive(false);
    }

    private void PlayEffect()
    {
        bgGlowTransform.gameObject.SetActive(true);
        // The particle appears only after the 0.2 second scale-up completes.
        bgGlowTransform.DOScale(1, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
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
