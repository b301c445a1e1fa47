/*
 * Turns game, store and timer activity into named analytics events sent through the Kochava
 * Tracker, with a JSON attribute payload when extra details are attached. Handlers are wired to
 * GameEvents and StoreEvents while the component is enabled; each builds a CustomEvent from the
 * current mode, level and selected character, then passes it to SendCustomEvent. A once-per-second
 * poll started in Start checks first-session and total play time. PlayerPrefs holds the session
 * count, the first-open marker and a flag key per duration milestone, so those one-time events
 * stay one-time across app restarts. The play count per mode and the video ad counter live in
 * memory only.
 */
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;
using Kochava;
using DG.Tweening;
using UnityEngine.UI;
using JsonFx.Json;

namespace KochavaAnalytics {
public class AnalyticsService : MonoBehaviour {

#region Constants

/// <summary>
/// PlayerPrefs key for the first-open marker. Its presence, not its value, decides whether
/// FirstOpen has already been sent.
/// </summary>
const string KEY_APP_FIRST_OPEN = "key_quak_first_open";
const string KEY_SESSION_NUMBER = "key_session_number";
const string KEY_TOTAL_TIME_IN_SECONDS = "key_total_time_in_seconds";

/// <summary>
/// Static fields are shared by every AnalyticsService instance and keep their values for as long as
/// the app runs, but they are not persisted.
/// </summary>
public static int GAME_MODE_COUNTER;
public static int VIDEO_AD_COUNTER;

/// <summary>
/// Plays per game mode name during this run, filled by OnGamePlay. It starts empty for each
/// component instance, so the first-session three-modes check counts only modes played since this
/// instance was created.
/// </summary>
Dictionary<string, int> gameModeDictionary = new Dictionary<string, int> ();

/// <summary>
/// Session count stored in PlayerPrefs. PlayerPrefs.GetInt returns 0 for a missing key, so on the
/// first launch SetSession raises it from 0 to 1, and "first session" means SESSION_NUMBER == 1.
/// </summary>
int SESSION_NUMBER {
    set {
        PlayerPrefs.SetInt (KEY_SESSION_NUMBER, value);
    }
    get {
        return PlayerPrefs.GetInt (KEY_SESSION_NUMBER);
    }
}

#endregion

#region MonoBehaviour

/// <summary>
/// Each subscription here has a matching removal in OnDisable, so a disabled or destroyed component
/// stops receiving events and re-enabling it does not subscribe twice. The two OnItemPurchased
/// overloads are chosen by delegate signature: the store event passes an item and a payload, while
/// the game event passes nothing.
/// </summary>
void OnEnable ()
{
    StoreEvents.OnItemPurchased += OnItemPurchased;
    GameEvents.OnGamePlay += OnGamePlay;
    GameEvents.OnVideoAdWatch += OnVideoAdWatch;
    GameEvents.OnInterstitialAdWatch += OnInterstitialAdWatch;
    GameEvents.OnBackgroundTrackChanged += OnBackgroundTrackChanged;   
    GameEvents.OnFortuneWheelSpin += OnFortuneWheelSpin;
    GameEvents.OnFreeGiftOffered += OnFreeGiftOffered;
    GameEvents.OnFreeGiftRedeemed += OnFreeGiftRedeemed;
    GameEvents.OnWatchFreeVideo += OnWatchFreeVideo;
    GameEvents.OnButtonPressed += OnButtonPressed;
    GameEvents.OnItemPurchased += OnItemPurchased;
    GameEvents.OnTutorial += OnTutorial;
    GameEvents.OnRevivalOffered += OnRevivalOffered;
    GameEvents.OnRevivalAccepted += OnRevivalAccepted;
    GameEvents.OnRevival += OnRevivalRedeemed;
    GameEvents.OnGameOver += OnGameOver;
    GameEvents.OnRateDone += OnRateDone;
    GameEvents.OnSkipLevelPressed += OnLevelSkip;
    GameEvents.OnLevelReplayAfterCompletion += OnLevelReplayAfterCompletion;
    GameEvents.OnRateOffered += OnRateOffered;
    GameEvents.OnModeChangeStart += OnGameModeChangeStart;
}

void OnDisable ()
{
    StoreEvents.OnItemPurchased -= OnItemPurchased;
    GameEvents.OnGamePlay -= OnGamePlay;
    GameEvents.OnVideoAdWatch -= OnVideoAdWatch;
    GameEvents.OnInterstitialAdWatch -= OnInterstitialAdWatch;
    GameEvents.OnBackgroundTrackChanged -= OnBackgroundTrackChanged;
    GameEvents.OnFortuneWheelSpin -= OnFortuneWheelSpin;
    GameEvents.OnFreeGiftOffered -= OnFreeGiftOffered;
    GameEvents.OnFreeGiftRedeemed -= OnFreeGiftRedeemed;
    GameEvents.OnWatchFreeVideo -= OnWatchFreeVideo;
    GameEvents.OnButtonPressed -= OnButtonPressed;
    GameEvents.OnItemPurchased -= OnItemPurchased;
    GameEvents.OnTutorial -= OnTutorial;
    GameEvents.OnRevivalOffered -= OnRevivalOffered;
    GameEvents.OnRevivalAccepted -= OnRevivalAccepted;
    GameEvents.OnRevival -= OnRevivalRedeemed;
    GameEvents.OnGameOver -= OnGameOver;
    GameEvents.OnRateDone -= OnRateDone;
    GameEvents.OnSkipLevelPressed -= OnLevelSkip;
    GameEvents.OnLevelReplayAfterCompletion -= OnLevelReplayAfterCompletion;
    GameEvents.OnRateOffered -= OnRateOffered;
    GameEvents.OnModeChangeStart -= OnGameModeChangeStart;
}

#endregion

#region On Events

/// <summary>
/// Counts the play for the current mode, sends a play event that matches the gameplay type, then
/// checks the three-modes milestone. The count must be updated before that check, because the check
/// reads the new count.
/// </summary>
void OnGamePlay ()
{
    string gameModeName = GameModeManager.GetCurrentGameModeName ();
    // The first play of a mode adds it with a count of 1. Later plays increment the stored count,
    // so playing A, A, B leaves A = 2 and B = 1.
    if (gameModeDictionary.ContainsKey (gameModeName)) {
        int gameModeValue = gameModeDictionary [gameModeName];
        gameModeDictionary [gameModeName] = ++gameModeValue;
    }
    else {
        gameModeDictionary.Add (gameModeName, 1);
    }

    // A gameplay type that is neither INFINITE nor LEVEL sends no play event, but the mode is
    // still counted and the milestone is still checked.
    if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
        SendInfiniteGamePlayEvent();
    else if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
        SendLevelGamePlayEvent();

    SendThreeModePlayedInFirstSessionEvent ();
}

void SendThreeModePlayedInFirstSessionEvent ()
{
    // Fires when the third distinct mode is played for the first time in session 1. For example,
    // playing A, A, B, C gives Count 3 and C = 1, so the event is sent. Replaying C makes C = 2,
    // and a fourth mode makes Count 4, so neither sends it again.
    if (SESSION_NUMBER == 1 && gameModeDictionary.Count == 3 && gameModeDictionary [GameModeManager.GetCurrentGameModeName ()] == 1) {
        SendCustomEvent (CustomEventType.ThreeModesPlayedInFirstSession);
    }
}

void OnVideoAdWatch ()
{
    // The counter is static, so it counts ads across instances during this run. Because it only
    // rises, the equality with 3 holds for a single call, and the event is sent at most once per
    // run and only in session 1.
    VIDEO_AD_COUNTER++;

    if (SESSION_NUMBER == 1 && VIDEO_AD_COUNTER == 3) {
        SendCustomEvent (CustomEventType.ThreeVideoAdWatchedInFirstSession);
    }
}

/// <summary>
/// Level fields go through GetLevelType and GetLevelNumber, so infinite play reports LevelType.None
/// and level 0.
/// </summary>
void OnInterstitialAdWatch ()
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.InterstitialAdDisplayed);
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
    customEvent.LevelType = GetLevelType ();
    customEvent.LevelNumber = GetLevelNumber ();

    SendCustomEvent (customEvent);
}

void OnItemPurchased (PurchasableVirtualItem pvi, string payload)
{
    // Only the item with this exact ID produces an event; every other store purchase is ignored.
    // The level fields are read straight from LevelManager, without the infinite-mode substitution
    // that GetLevelType and GetLevelNumber apply.
    if (pvi.ID == ".removead") {
        CustomEvent customEvent = new CustomEvent (CustomEventType.RemoveAdPurchased);
        customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
        customEvent.LevelType = LevelManager.CurrentLevelType;
        customEvent.LevelNumber = LevelManager.CurrentLevelNumber;

        SendCustomEvent (customEvent);
    }
}

void OnBackgroundTrackChanged (SoundManager.BACKGROUND_TRACK backgroundTrack)
{
    // Each track value sends the event named one number higher: TRACK_1 sends UsedTrackTwo,
    // TRACK_2 sends UsedTrackThree and TRACK_3 sends UsedTrackFour. Any other track value sends
    // nothing.
    switch (backgroundTrack) {

    case SoundManager.BACKGROUND_TRACK.TRACK_1:
        SendCustomEvent (CustomEventType.UsedTrackTwo);
        break;
    case SoundManager.BACKGROUND_TRACK.TRACK_2:
        SendCustomEvent (CustomEventType.UsedTrackThree);
        break;
    case SoundManager.BACKGROUND_TRACK.TRACK_3:
        SendCustomEvent (CustomEventType.UsedTrackFour);
        break;
    }
}

void OnFortuneWheelSpin ()
{
    SendCustomEvent (CustomEventType.UsedDailyFreeSpin);
}

void OnFreeGiftOffered ()
{
    SendCustomEvent (CustomEventType.FreeGiftFromHomeOffered);
}

void OnFreeGiftRedeemed ()
{
    SendCustomEvent (CustomEventType.FreeGiftFromHomeRedeemed);
}

void OnWatchFreeVideo ()
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.VideoView);
    // Records which scene the video was watched from, with no mode or level details.
    customEvent.Scene = Navigation.GetCurrentScene ();

    SendCustomEvent (customEvent);
}

/// <summary>
/// Reports the character's store ID from the given ItemInfo, together with the current mode and
/// level.
/// </summary>
void OnCharacterPurchasedWithVideo (ItemInfo itemInfo)
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.CharacterPurchasedWithVideo);
    customEvent.Character = itemInfo.storeId;
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
    customEvent.LevelType = GetLevelType ();
    customEvent.LevelNumber = GetLevelNumber ();

    SendCustomEvent (customEvent);
}

void OnButtonPressed (MenuButtonType buttonType)
{
    // Only these four button types are reported; any other MenuButtonType falls through with no
    // event.
    switch (buttonType) {

    case MenuButtonType.Achievement:
        SendCustomEvent (CustomEventType.UsedAchievement);
        break;
    case MenuButtonType.Leaderboard:
        SendCustomEvent (CustomEventType.UsedLeaderboard);
        break;
    case MenuButtonType.Language:
        SendCustomEvent (CustomEventType.UsedLanguageSettings);
        break;
    case MenuButtonType.Like:
        SendCustomEvent (CustomEventType.UsedLike);
        break;
    }
}

/// <summary>
/// The game-side purchase handler reports the currently selected item as the redeemed character.
/// </summary>
void OnItemPurchased ()
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.RedeemedCharacter);
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
    customEvent.LevelType = GetLevelType ();
    customEvent.LevelNumber = GetLevelNumber ();
    customEvent.Character = PurchaseManager.GetSelectedItemStoreId ();

    SendCustomEvent (customEvent);
}

void OnTutorial ()
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.ViewedHelp);
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
    // Try carries the total games played, as Stats reports it, at the moment help is viewed.
    customEvent.Try = Stats.GetGamePlayed ();

    SendCustomEvent (customEvent);
}

void OnRevivalOffered ()
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.RevivalVideoOffered);
    // The three revival handlers send the same fields and differ only in event type. RevivalType
    // is read from AdExpert at send time, so it reflects the revival type most recently set there.
    customEvent.RevivalType = AdExpert.LAST_REVIVAL_TYPE;
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;

    SendCustomEvent (customEvent);
}

void OnRevivalAccepted ()
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.RevivalVideoAccepted);
    customEvent.RevivalType = AdExpert.LAST_REVIVAL_TYPE;
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;

    SendCustomEvent (customEvent);
}

void OnRevivalRedeemed ()
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.RevivalVideoRedeemed);
    customEvent.RevivalType = AdExpert.LAST_REVIVAL_TYPE;
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;

    SendCustomEvent (customEvent);
}

/// <summary>
/// Reads LevelManager directly, so the level fields are whatever LevelManager holds even in
/// infinite play.
/// </summary>
void OnLevelSkip ()
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.VideoViewedToSkipLevel);
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
    customEvent.LevelType = LevelManager.CurrentLevelType;
    customEvent.LevelNumber = LevelManager.CurrentLevelNumber;

    SendCustomEvent (customEvent);
}

/// <summary>
/// Sends the level-duration and mode-duration milestones first, then, in level play only, a
/// completed or failed event.
/// </summary>
void OnGameOver ()
{
    SendLevelDurationEvents();

    SendModeDurationEvents();

    if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
        SendLevelGamePlayOverEvents();
}

/// <summary>
/// Picks a duration bucket for the game that just ended and sends its milestone once per key
/// prefix. Infinite play uses overall time spent, while level play uses time spent in the current
/// level.
/// </summary>
void SendLevelDurationEvents()
{
    int timeSpent = 0;

    if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
        timeSpent = Stats.GetTimeSpent();
    else if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
        timeSpent = Stats.GetTimeSpentInLevel(LevelManager.CurrentLevelInfo);

    string keyPrefix = "";

    // Infinite play builds a placeholder LevelInfo with None and 0, so all infinite runs share one
    // key prefix for the duration flags, separate from every real level.
    if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
    {
        LevelInfo infiniteLevelInfo = new LevelInfo();
        infiniteLevelInfo.levelType = LevelType.None;
        infiniteLevelInfo.levelNumber = 0;
        keyPrefix = Stats.GetKeyForLevelBasedDataSavingAndAnalytics(infiniteLevelInfo);
    }
    else if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
        keyPrefix = Stats.GetKeyForLevelBasedDataSavingAndAnalytics(LevelManager.CurrentLevelInfo);

    // Brackets are checked in order and the first match wins. A time between TIME_45_SECONDS and
    // TIME_1_MINUTE matches no branch, and no event is sent for it.
    if (timeSpent <= Timer.TIME_10_SECONDS)
    {
        SendDurationEvent(keyPrefix, CustomEventType.PlayedLevelLessThan_10_Seconds);
    }
    else if (timeSpent <= Timer.TIME_30_SECONDS)
    {
        SendDurationEvent(keyPrefix, CustomEventType.PlayedLevelLessThan_30_Seconds);
    }
    else if (timeSpent <= Timer.TIME_45_SECONDS)
    {
        SendDurationEvent(keyPrefix, CustomEventType.PlayedLevelLessThan_45_Seconds);
    }
    else if (timeSpent >= Timer.TIME_1_MINUTE && timeSpent < Timer.TIME_5_MINUTE)
	{
		SendDurationEvent (keyPrefix, CustomEventType.PlayedLevelMoreThan_1_Minute);
	}
	else if (timeSpent >= Timer.TIME_5_MINUTE && timeSpent < Timer.TIME_10_MINUTE)
	{                
		SendDurationEvent (keyPrefix, CustomEventType.PlayedLevelMoreThan_5_Minute);
	}
	else if (timeSpent >= Timer.TIME_10_MINUTE && timeSpent < Timer.TIME_15_MINUTE)
	{
		SendDurationEvent (keyPrefix, CustomEventType.PlayedLevelMoreThan_10_Minute);
	}
	else if (timeSpent >= Timer.TIME_15_MINUTE && timeSpent < Timer.TIME_30_MINUTE)
	{                
		SendDurationEvent (keyPrefix, CustomEventType.PlayedLevelMoreThan_15_Minute);
	}
	else if (timeSpent >= Timer.TIME_30_MINUTE && timeSpent < Timer.TIME_60_MINUTE)
	{
		SendDurationEvent (keyPrefix, CustomEventType.PlayedLevelMoreThan_30_Minute);
	}
	else if (timeSpent >= Timer.TIME_60_MINUTE)
	{
		SendDurationEvent (keyPrefix, CustomEventType.PlayedLevelMoreThan_60_Minute);
	}
}

void SendModeDurationEvents()
{
    // Mode time is the sum of overall time spent and time played across all levels of the mode. A
    // sum below TIME_1_MINUTE matches no bracket and sends nothing.
    int timeSpentInMode = Stats.GetTimeSpent() + Stats.GetTotalTimePlayedInAllLevelsOfGameMode();

    string gameModeName = GameModeManager.GetCurrentGameModeName();

    if (timeSpentInMode >= Timer.TIME_1_MINUTE && timeSpentInMode < Timer.TIME_5_MINUTE)
	{
        // Using the mode name as the key prefix makes each bracket fire at most once per mode,
        // ever. The event still carries the current level fields through SendDurationEvent.
        SendDurationEvent(gameModeName, CustomEventType.PlayedGameModeMoreThan_1_Minute);
	}
	else if (timeSpentInMode >= Timer.TIME_5_MINUTE && timeSpentInMode < Timer.TIME_10_MINUTE)
	{
        SendDurationEvent(gameModeName, CustomEventType.PlayedGameModeMoreThan_5_Minute);
	}
	else if (timeSpentInMode >= Timer.TIME_10_MINUTE && timeSpentInMode < Timer.TIME_15_MINUTE)
	{
        SendDurationEvent(gameModeName, CustomEventType.PlayedGameModeMoreThan_10_Minute);
	}
	else if (timeSpentInMode >= Timer.TIME_15_MINUTE && timeSpentInMode < Timer.TIME_30_MINUTE)
	{
        SendDurationEvent(gameModeName, CustomEventType.PlayedGameModeMoreThan_15_Minute);
	}
	else if (timeSpentInMode >= Timer.TIME_30_MINUTE && timeSpentInMode < Timer.TIME_60_MINUTE)
	{
        SendDurationEvent(gameModeName, CustomEventType.PlayedGameModeMoreThan_30_Minute);
	}
	else if (timeSpentInMode >= Timer.TIME_60_MINUTE)
	{
        SendDurationEvent(gameModeName, CustomEventType.PlayedGameModeMoreThan_60_Minute);
	}
}

/// <summary>
/// A completed level always sends CompletedLevel, with Try set to the level's play count. Otherwise
/// a failure is reported only when the fail count is exactly 10, 20 or 30; a count of 15 or 31
/// sends nothing.
/// </summary>
void SendLevelGamePlayOverEvents()
{
    int failCount = Stats.GetFailCountInLevel(LevelManager.CurrentLevelInfo);

    if (LevelManager.IsLevelComplete)
    {
        CustomEvent customEvent = new CustomEvent(CustomEventType.CompletedLevel);
        customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
        customEvent.LevelType = GetLevelType();
        customEvent.LevelNumber = GetLevelNumber();
        customEvent.Character = PurchaseManager.GetSelectedItemStoreId();
        customEvent.Try = Stats.GetLevelPlayCount(LevelManager.CurrentLevelInfo);

        SendCustomEvent (customEvent);
    }
    else if (failCount == 10 || failCount == 20 || failCount == 30)
    {
        CustomEvent customEvent = new CustomEvent(CustomEventType.FailedToCompleteLevel);
        customEvent.Try = failCount;
        customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
        customEvent.LevelType = GetLevelType();
        customEvent.LevelNumber = GetLevelNumber();

        SendCustomEvent (customEvent);
    }
}

/// <summary>
/// Sends a milestone only once per key, across runs. The key joins the prefix and the enum name, so
/// the same bracket in two different levels produces two separate keys and both are sent.
/// </summary>
void SendDurationEvent(string keyPrefix, CustomEventType customEventType)
{
    string key = keyPrefix + customEventType.ToString();

    if (!PlayerPrefs.HasKey(key))
    {
        // The flag is written before the event is sent, so a repeat call in the same frame or a
        // later run finds the key and skips.
        PlayerPrefs.SetInt(key, 1);

        // Send the real event (customEventType) with its parameters
        CustomEvent customEvent = new CustomEvent(customEventType);
        customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
        customEvent.LevelType = GetLevelType();
        customEvent.LevelNumber = GetLevelNumber();

        SendCustomEvent (customEvent);
    }
}

void OnRateOffered (RateType rateType)
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.OfferedRate);
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
    customEvent.LevelType = GetLevelType();
    customEvent.LevelNumber = GetLevelNumber();
    customEvent.RateType = rateType;

    SendCustomEvent (customEvent);
}

void OnRateDone (RateType rateType)
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.UsedRate);
    customEvent.Scene = Navigation.GetCurrentScene ();

    // Mode and level fields are attached only outside the game scene. Inside it, only the scene
    // and rate type are reported.
    if (!Navigation.IsInGameScene ())
    {
        customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
        customEvent.LevelType = GetLevelType();
        customEvent.LevelNumber = GetLevelNumber();
    }

    customEvent.RateType = rateType;

    SendCustomEvent (customEvent);
}

void OnLevelReplayAfterCompletion (LevelInfo levelInfo)
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.LevelReplayedAfterCompletion);
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
    // Level details come from the LevelInfo argument rather than from LevelManager, and Try is the
    // number of times that level has been succeeded.
    customEvent.LevelType = levelInfo.levelType;
    customEvent.LevelNumber = levelInfo.levelNumber;
    customEvent.Try = Stats.GetSucceededCountInLevel (levelInfo);

    SendCustomEvent (customEvent);
}

void OnGameModeChangeStart ()
{
    CustomEvent customEvent = new CustomEvent (CustomEventType.ModeSwitched);
    // Mode and level are read when the change starts, so these are presumably the values before
    // the switch.
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
    customEvent.LevelType = LevelManager.CurrentLevelType;
    customEvent.LevelNumber = LevelManager.CurrentLevelNumber;

    SendCustomEvent (customEvent);
}

#endregion

#region Time Events

/// <summary>
/// Order matters: the session number must be raised before any first-session check runs.
/// InvokeRepeating calls CheckToSendTimeEvents by name right away and then every second, so
/// renaming that method would silently stop the time events.
/// </summary>
void Start ()
{
    SetSession ();

    CheckToLogAppFirstOpen ();

    InvokeRepeating ("CheckToSendTimeEvents", 0, 1);
}

void SetSession ()
{
    SESSION_NUMBER = SESSION_NUMBER + 1;
}

/// <summary>
/// The marker is stored before the event is sent, so FirstOpen goes out at most once per device
/// unless PlayerPrefs is cleared.
/// </summary>
void CheckToLogAppFirstOpen ()
{
    if (PlayerPrefs.HasKey (KEY_APP_FIRST_OPEN))
        return;

    PlayerPrefs.SetInt (KEY_APP_FIRST_OPEN, 1);

    CustomEvent customEvent = new CustomEvent (CustomEventType.FirstOpen);

    SendCustomEvent (customEvent);
}

void CheckToSendTimeEvents ()
{
    SendFirstSessionGamePlayTimeEvents();

    SendTotalGamePlayTimeEvents();
}

/// <summary>
/// Compares the whole-second session time for exact equality, so a milestone fires only when the
/// once-a-second poll lands on that truncated second. No persisted flag guards these events; the
/// session check is their only gate.
/// </summary>
void SendFirstSessionGamePlayTimeEvents ()
{
    // IF THIS ISN'T THE FIRST SESSION THE EVENTS MUSTN'T BE SENT
    if (SESSION_NUMBER != 1)
        return;

    if ((int) Timer.CurrentSessionTime == Timer.TIME_1_MINUTE) {
        SendCustomEvent (CustomEventType.PlayedMoreThan_1_MinuteInFirstSession);
    }
    else if ((int) Timer.CurrentSessionTime == Timer.TIME_5_MINUTE) {
        SendCustomEvent (CustomEventType.PlayedMoreThan_5_MinuteInFirstSession);
    }
    else if ((int) Timer.CurrentSessionTime == Timer.TIME_10_MINUTE) {
        SendCustomEvent (CustomEventType.PlayedMoreThan_10_MinuteInFirstSession);
    }
}

void SendTotalGamePlayTimeEvents ()
{
    // Truncating to int gives whole seconds to compare with the Timer constants. Each milestone
    // fires only on a poll that lands exactly on its value, and only if its flag key is absent.
    int totalPlayTime = (int) Timer.TotalGamePlayTime;

    if (totalPlayTime == Timer.TIME_1_MINUTE) {
        // The enum name alone is the PlayerPrefs key, so each total-time milestone is sent once
        // per device across all sessions. The return only exits this method; the other branches
        // cannot match the same value anyway.
        if (PlayerPrefs.HasKey (CustomEventType.TotalGamePlayTimeMoreThan_1_Minute.ToString ()))
            return;
        else {
            PlayerPrefs.SetInt (CustomEventType.TotalGamePlayTimeMoreThan_1_Minute.ToString (), 1);
            SendCustomEvent (CustomEventType.TotalGamePlayTimeMoreThan_1_Minute);
        }
    }
    else if (totalPlayTime == Timer.TIME_2_MINUTE) {
        if (PlayerPrefs.HasKey (CustomEventType.TotalGamePlayTimeMoreThan_2_Minute.ToString ()))
            return;
        else {
            PlayerPrefs.SetInt (CustomEventType.TotalGamePlayTimeMoreThan_2_Minute.ToString (), 1);
            SendCustomEvent (CustomEventType.TotalGamePlayTimeMoreThan_2_Minute);
        }
    }
    else if (totalPlayTime == Timer.TIME_3_MINUTE) {
        if (PlayerPrefs.HasKey (CustomEventType.TotalGamePlayTimeMoreThan_3_Minute.ToString ()))
            return;
        else {
            PlayerPrefs.SetInt (CustomEventType.TotalGamePlayTimeMoreThan_3_Minute.ToString (), 1);
            SendCustomEvent (CustomEventType.TotalGamePlayTimeMoreThan_3_Minute);
        }
    }
    else if (totalPlayTime == Timer.TIME_4_MINUTE) {
        if (PlayerPrefs.HasKey (CustomEventType.TotalGamePlayTimeMoreThan_4_Minute.ToString ()))
            return;
        else {
            PlayerPrefs.SetInt (CustomEventType.TotalGamePlayTimeMoreThan_4_Minute.ToString (), 1);
            SendCustomEvent (CustomEventType.TotalGamePlayTimeMoreThan_4_Minute);
        }
    }
    else if (totalPlayTime == Timer.TIME_5_MINUTE) {
        if (PlayerPrefs.HasKey (CustomEventType.TotalGamePlayTimeMoreThan_5_Minute.ToString ()))
            return;
        else {
            PlayerPrefs.SetInt (CustomEventType.TotalGamePlayTimeMoreThan_5_Minute.ToString (), 1);
            SendCustomEvent (CustomEventType.TotalGamePlayTimeMoreThan_5_Minute);
        }
    }
    else if (totalPlayTime == Timer.TIME_10_MINUTE) {
        if (PlayerPrefs.HasKey (CustomEventType.TotalGamePlayTimeMoreThan_10_Minute.ToString ()))
            return;
        else {
            PlayerPrefs.SetInt (CustomEventType.TotalGamePlayTimeMoreThan_10_Minute.ToString (), 1);
            SendCustomEvent (CustomEventType.TotalGamePlayTimeMoreThan_10_Minute);
        }
    }
    else if (totalPlayTime == Timer.TIME_15_MINUTE) {
        if (PlayerPrefs.HasKey (CustomEventType.TotalGamePlayTimeMoreThan_15_Minute.ToString ()))
            return;
        else {
            PlayerPrefs.SetInt (CustomEventType.TotalGamePlayTimeMoreThan_15_Minute.ToString (), 1);
            SendCustomEvent (CustomEventType.TotalGamePlayTimeMoreThan_15_Minute);
        }
    }
    else if (totalPlayTime == Timer.TIME_30_MINUTE) {
        if (PlayerPrefs.HasKey (CustomEventType.TotalGamePlayTimeMoreThan_30_Minute.ToString ()))
            return;
        else {
            PlayerPrefs.SetInt (CustomEventType.TotalGamePlayTimeMoreThan_30_Minute.ToString (), 1);
            SendCustomEvent (CustomEventType.TotalGamePlayTimeMoreThan_30_Minute);
        }
    }
    else if (totalPlayTime == Timer.TIME_60_MINUTE) {
        if (PlayerPrefs.HasKey (CustomEventType.TotalGamePlayTimeMoreThan_60_Minute.ToString ()))
            return;
        else {
            PlayerPrefs.SetInt (CustomEventType.TotalGamePlayTimeMoreThan_60_Minute.ToString (), 1);
            SendCustomEvent (CustomEventType.TotalGamePlayTimeMoreThan_60_Minute);
        }
    }
}

#endregion

#region Method

/// <summary>
/// Serializes the event's dictionary to JSON with JsonFx and sends it with the event name. Handlers
/// that set fields must use this overload, or the fields are lost.
/// </summary>
public static void SendCustomEvent (CustomEvent customEvent)
{
    string customEventAttributes = JsonWriter.Serialize (customEvent.GetDictionary ());

    Tracker.SendEvent (customEvent.GetEventName (), customEventAttributes);

}

/// <summary>
/// Sends only the event name, without attributes, even though a CustomEvent is built to derive that
/// name.
/// </summary>
public static void SendCustomEvent (CustomEventType customEventType)
{
    CustomEvent customEvent = new CustomEvent (customEventType);

    Tracker.SendEvent (customEvent.GetEventName ());
}

public static void ReportEvent (string eventName)
{
    Tracker.SendEvent (eventName);
}

/// <summary>
/// Builds the event name by appending "_played" to the current mode name, so every mode reports
/// under its own event name.
/// </summary>
public static void ReportGameModePlay ()
{
    ReportEvent (GameModeManager.GetCurrentGameModeName () + "_played");
}

/// <summary>
/// Infinite play has no level, so it reports LevelType.None. Any other gameplay type reports
/// LevelManager's current level type.
/// </summary>
private LevelType GetLevelType()
{
    if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
        return LevelType.None;
    else
        return LevelManager.CurrentLevelType;
}

/// <summary>
/// Returns 0 for infinite play, matching the placeholder LevelInfo used for infinite duration keys,
/// and LevelManager's current level number otherwise.
/// </summary>
private int GetLevelNumber()
{
    if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
        return 0;
    else
        return LevelManager.CurrentLevelNumber;
}

/// <summary>
/// Called from OnGamePlay for infinite play. Through the helpers it reports LevelType.None and
/// level 0, together with the current mode and the selected character.
/// </summary>
private void SendInfiniteGamePlayEvent()
{
    CustomEvent customEvent = new CustomEvent(CustomEventType.PlayedInfiniteGamePlay);
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
    customEvent.LevelType = GetLevelType();
    customEvent.LevelNumber = GetLevelNumber();
    customEvent.Character = PurchaseManager.GetSelectedItemStoreId();

    SendCustomEvent(customEvent);
}

/// <summary>
/// Called from OnGamePlay for level play. It has the same fields as the infinite event but takes
/// its level type and number from LevelManager.
/// </summary>
private void SendLevelGamePlayEvent()
{
    CustomEvent customEvent = new CustomEvent(CustomEventType.PlayedLevelGamePlay);
    customEvent.Mode = GameModeManager.CURRENT_GAME_MODE;
    customEvent.LevelType = GetLevelType();
    customEvent.LevelNumber = GetLevelNumber();
    customEvent.Character = PurchaseManager.GetSelectedItemStoreId();

    SendCustomEvent(customEvent);
}

#endregion
}
}
