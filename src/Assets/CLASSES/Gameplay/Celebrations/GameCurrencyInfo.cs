/*
 * Shows the gameplay currency from CurrencyManager.Currency in a text label and redraws it on each
 * gameplay currency-increase event. It hides the label when the tutorial event fires, or on enable
 * if a tutorial is already running. Handlers are added on enable and removed on disable, so
 * re-enabling never stacks duplicates.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCurrencyInfo : MonoBehaviour
{
    public Text count;



    ///////////////////////////////////////// UNITY FUNCTIONS /////////////////////////////////////////

    #region ON_ENABLE
    private void OnEnable()
    {
        GameEvents.OnCurrencyIncreasedInGamePlay += OnCurrencyIncreasedInGamePlay;
        GameEvents.OnTutorial += Deactive;

        ShowCurrencyInfo();
    }
    #endregion

    #region ON_DISABLE
    private void OnDisable()
    {
        GameEvents.OnCurrencyIncreasedInGamePlay -= OnCurrencyIncreasedInGamePlay;
        GameEvents.OnTutorial -= Deactive;
    } 
    #endregion


    ///////////////////////////////////////// METHODS /////////////////////////////////////////

    #region SHOW_CURRENCY_INFO
    private void ShowCurrencyInfo()
    {
        // display the currency
        count.text = CurrencyManager.Currency.ToString();

        if (GlobalData.isInTutorial == true)
        {
            Deactive();
        }
    }
    #endregion

    #region ON_CURRENCY_INCREASED_IN_GAME_PLAY
    private void OnCurrencyIncreasedInGamePlay()
    {
        // display the currency
        count.text = CurrencyManager.Currency.ToString();
    }
    #endregion

    #region HIDE
    /// <summary>
    /// Hides only the label's GameObject, not this component, so events still update the hidden
    /// text; nothing in this class shows the label again.
    /// </summary>
    private void Deactive()
    {
        count.gameObject.SetActive(false);
    }
    #endregion
}
