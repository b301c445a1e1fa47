/*
 * Shows the store's virtual currency balance in the menu. A balance change redraws the number, and
 * a not-enough-currency event plays a short shake with a sound and a warning vibration. The
 * balance is read on enable and again in Start, so on first activation the label is set twice.
 */
using DG.Tweening;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public class MenuCurrencyInfo : MonoBehaviour
{
    #region VARIABLES
    #region ASSET_REFERENCES
    [Header("Asset References")]
    public Sprite currencySprite;
    #endregion

    #region HOLDER_REFERENCES
    [Header("Holder References")]
    public RectTransform rectTransform;
    public Image currencyImage;
    public Text count; 
    #endregion

    #region OTHERS    
    /// <summary>
    /// Blocks a second shake while one runs; it is cleared only when the sequence completes.
    /// </summary>
    private bool isAlreadyShaking;
    #endregion
    #endregion






    ///////////////////////////////////////// UNITY FUNCTIONS /////////////////////////////////////////

    #region ON_ENABLE
    private void OnEnable()
    {
        StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        GameEvents.OnNotEnoughCurrency += OnNotEnoughCurrency;

        ShowCurrency(CurrencyManager.GetCurrencyBalance());
    }
    #endregion

    #region ON_DISABLE
    private void OnDisable()
    {
        StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
        GameEvents.OnNotEnoughCurrency -= OnNotEnoughCurrency;
    }
    #endregion

    #region START
    private void Start()
    {
        // Set the default currency icon
        currencyImage.sprite = currencySprite;

        // Display initial currency amount
        ShowCurrency(CurrencyManager.GetCurrencyBalance());
    }
    #endregion








    ///////////////////////////////////////// METHODS /////////////////////////////////////////
    #region ON_CURRENCY_BALANCE_CHANGED
    private void OnCurrencyBalanceChanged(VirtualCurrency vc, int balance, int amountAdded)
    {
        // Shows the reported balance for whichever currency the event names and ignores the added
        // amount.
        ShowCurrency(balance);
    }
    #endregion

    #region GET_CURRENCY
    private void ShowCurrency(int amount)
    {
        count.text = amount.ToString();
    }
    #endregion

    #region ON_NOT_ENOUGH_CURRENCY
    private void OnNotEnoughCurrency()
    {
        if (isAlreadyShaking == false)
        {
            isAlreadyShaking = true;

            float shakeDuration = 0.1f;
            Sequence seq = DOTween.Sequence();
            seq.Append(rectTransform.DOScale(1.3f, shakeDuration));
            // The 25-pixel offset is taken from the current x, which the guard keeps from
            // drifting. Four 0.1s yoyo loops go left, back, left, back and end where they began,
            // so the whole sequence lasts 0.6s.
            seq.Append(rectTransform.DOAnchorPosX(rectTransform.anchoredPosition.x - 25f, shakeDuration).SetLoops(4, LoopType.Yoyo));
            seq.Append(rectTransform.DOScale(1, shakeDuration));

            seq.OnComplete(() =>
            {
                isAlreadyShaking = false;
            });

            // Sound and vibration play only when a shake starts, so triggers during a shake are
            // silent.
            SoundManager.PlaySound(SoundManager.Instance.sound_NotEnoughCurrency);
            VibrationManager.TriggerVibration(HapticTypes.Warning);
        }
    }
    #endregion
}
