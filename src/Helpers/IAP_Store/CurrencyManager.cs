using Soomla.Store;

public class CurrencyManager
{
    #region VAR
    private static int _currency;
    #endregion


    /////////////////////////////////// PROPERTIES ///////////////////////////////////

    #region CURRENCY
    public static int Currency
    {
        get { return _currency; }
    }
    #endregion


    /////////////////////////////////// METHODS ///////////////////////////////////

    #region SET_CURRENCY
    public static void SetCurrency(int currency)
    {
        _currency = currency;
    }
    #endregion

    #region UPDATE_CURRENCY
    public static void UpdateCurrency(int amount = 1)
    {
        // if not in game play, return
        if (GlobalData.isInGamePlay == false ||
            GlobalData.isInTutorial == true)
        {
            return;
        }

        _currency += amount;

        SoundManager.PlaySound(SoundManager.Instance.sound_CurrencyGet);

        GameEvents.OnCurrencyIncreasedInGamePlay.Invoke();
    }
    #endregion

    #region GIVE_VIRTUAL_CURRENCY
    public static void GiveVirtualCurrency(int amount)
    {
        StoreInventory.GiveItem("virtual_currency", amount);
    }
    #endregion

    #region TAKE_VIRTUAL_CURRENCY
    public static void TakeVirtualCurrency(int amount)
    {
        // Take virtual currency
        StoreInventory.TakeItem("virtual_currency", amount);
    }
    #endregion

    #region GET_CURRENCY_BALANCE
    public static int GetCurrencyBalance()
    {
        return IAPStore.GetBalance("virtual_currency");
    }
    #endregion

    #region IS_CURRENCY_AVAILABLE
    /*
     * The method checks the balance of virtual currencies. 
     * If the player's balance is less than the price of the item that player wants to buy, the method will return false, otherwise will return true. 
     */
    public static bool IsCurrencyAvailable(int itemPrice)
    {
        return GetCurrencyBalance() >= itemPrice;
    }
    #endregion

    #region NOT_ENOUGH_CURRENCY
    /*
     * This fires the not enough currency event
     */
    public static void NotEnoughCurrency()
    {
        GameEvents.OnNotEnoughCurrency.Invoke();
    }
    #endregion
}
