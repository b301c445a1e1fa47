using Soomla.Store;
using UnityEngine;
using KochavaAnalytics;

public class VideoCurrencyOffer : MonoBehaviour
{

    #region VARIABLES
    public static VideoCurrencyOffer Instance;


    #region UI_ELEMENTS


    // Watch button which is used to start ads related video
    public GameObject watchAdButton;

    // Success button that shows when ad successfully generates from its source
    public GameObject successButton;
    #endregion


    #region OTHER_VARIABLES
    // This is the time in seconds when the person last time re/actived this offer from the menu
    private static int LAST_ACTIVATED_TIME;

    // This is the OFFER TIME in seconds that offer madw available to users
    private static int TIME_INTERVAL_TO_ACTIVATE = 300;

    public const int VIDEO_AD_CURRENCY = 25;
    #endregion


    public ParticleSystem currencyParticle;
    #endregion






    ///////////////////////////////////////// UNITY FUNCTIONS /////////////////////////////////////////

    #region AWAKE
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    #endregion

    #region ON ENABLE
    private void OnEnable()
    {
        // Item purchase event
        StoreEvents.OnItemPurchased += OnItemPurchased;
    }
    #endregion

    #region ON DISABLE
    private void OnDisable()
    {
        // Item purchase event
        StoreEvents.OnItemPurchased -= OnItemPurchased;
    }
    #endregion


    #region START
    private void Start()
    {
        // Deactive buttons
        ActiveOfferButton(null);

        // Activate with some delay
        Invoke("CheckToShowOffer", 0.1f);
    }
    #endregion

    #region SHOW_VIDEO_FOR_RUBY
    // This method will deliver the video state. In this case video is for getting
    // OFFER VIDEO will give player success if video finished.
    public void ShowVideoForRuby()
    {
        // event
        GameEvents.OnWatchFreeVideo.Invoke();

        // Store the AD watch time
        LAST_ACTIVATED_TIME = (int)Timer.CurrentSessionTime;

        // reported
        AnalyticsService.ReportEvent("incentive_video_ad_clicked");

        KochavaAnalytics.AnalyticsService.SendCustomEvent(new KochavaAnalytics.CustomEvent(KochavaAnalytics.CustomEventType.IncentiveVideoClick));

        // Show the ad
        AdExpert.ShowRewardVideo(new System.Action(ShowPopUp));
    }
    #endregion


    #region CHECK_TO_SHOW_OFFER
    private void CheckToShowOffer()
    {
        // check
        if (AdExpert.IsAvailableRewardVideo())
        {
            if (LAST_ACTIVATED_TIME == 0 ||
                (int)Timer.CurrentSessionTime - LAST_ACTIVATED_TIME >= TIME_INTERVAL_TO_ACTIVATE)
            {
                ActiveOfferButton(watchAdButton);
            }
        }
    }
    #endregion

    #region ACTIVE_OFFER_BUTTON
    private void ActiveOfferButton(GameObject button)
    {
        watchAdButton.SetActive(false);
        successButton.SetActive(false);

        if (button != null)
        {
            button.SetActive(true);
        }
    }
    #endregion

    #region DO CELEBRATION
    // This is called from GlobalData
    // Somehow video not skipped and now effect is there, then enable it.
    public void DoCelebration()
    {
        ActiveOfferButton(successButton);
    }
    #endregion

    #region SHOW_POP_UP
    private void ShowPopUp()
    {
        Notification.OpenPopUp(messageTitle: Localize.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)),
                               messageText: Localize.GetTextValue(Localize.GetMemberName(() => Messages.you_won)) +
                                            " " + VIDEO_AD_CURRENCY +
                                            " " + Localize.GetTextValue(Localize.GetMemberName(() => Messages.stars)),
                               notificationType: NotificationType.Currency);
    }
    #endregion

    #region ON ITEM PURCHASED
    // This event checks what item was purchased and if that item was
    // display watch ad box then maybe this event is called because of that
    // Like disable watch ad because it need to deactive after some time
    private void OnItemPurchased(PurchasableVirtualItem purchasableVirtualItem, string s)
    {
        // can be called from other script as well, so specify with item id
        // this is of Ad
        if (purchasableVirtualItem.ID == ".removead")
        {
            // Deactive buttons
            ActiveOfferButton(null);
        }
    }
    #endregion
}
