/*
 * Tracks the level being played and persists unlocks, plus last-played and last-unlocked
 * positions, in PlayerPrefs under keys prefixed with a game mode name. Levels run Easy, then
 * Medium, then Hard, each numbered from 1. GetNextLevelInfo walks that order, both to unlock the
 * following level on success and to count unlocked levels. LevelPlay sets the in-level state,
 * LevelOver or the back-button handler clears it, and the static constructor wires these to
 * GameEvents.
 */
using UnityEngine;

public static class LevelManager
{
	public const int DEFAULT_LEVEL = 1;
	/// <summary>
	/// Set in LevelPlay's fade callback and cleared by LevelOver or the back-button handler.
	/// </summary>
	static bool isInLevel;
	/// <summary>
	/// Set only by LevelOver and reset to false by LevelPlay; LevelFailCounter reads it on game
	/// over.
	/// </summary>
	static bool isLevelComplete;
	static int currentLevelNumber;
	static LevelType currentLevelType;
	/// <summary>
	/// Null until the first LevelPlay callback runs, so PlayNextLevel, LevelOver and
	/// UnlockLevelAndPlay throw if no level has been started.
	/// </summary>
	static LevelInfo currentLevelInfo;
	static bool isToUnlockAllLevels = true;
	static string KEY_LEVEL_UNLOCK_CHECK_PREFIX { get { return GameModeManager.GetCurrentGameModeName () + "_level_"; } }
	/// <summary>
	/// These keys are rebuilt on every read from the current mode name, so switching mode redirects
	/// later reads and writes to that mode's entries.
	/// </summary>
	static string KEY_LAST_PLAYED_LEVEL_NUMBER { get { return GameModeManager.GetCurrentGameModeName () + "_last_played_level_number"; } }
	static string KEY_LAST_PLAYED_LEVEL_TYPE { get { return GameModeManager.GetCurrentGameModeName () + "_last_played_level_type"; } }
	static string KEY_LAST_UNLOCKED_LEVEL_NUMBER { get { return GameModeManager.GetCurrentGameModeName () + "_last_unlocked_level_number"; } }
	static string KEY_LAST_UNLOCKED_LEVEL_TYPE { get { return GameModeManager.GetCurrentGameModeName () + "_last_unlocked_level_type"; } }
	/// <summary>
	/// Made per mode only by prepending the unlock prefix, for example
	/// "&lt;mode&gt;_level_key_last_unlocked_level_easy".
	/// </summary>
	static string KEY_LAST_UNLOCKED_LEVEL_EASY = "key_last_unlocked_level_easy";
	static string KEY_LAST_UNLOCKED_LEVEL_MEDIUM = "key_last_unlocked_level_medium";
	static string KEY_LAST_UNLOCKED_LEVEL_HARD = "key_last_unlocked_level_hard";

	public static bool IsInLevel { get { return isInLevel; } }

	public static bool IsLevelComplete { get { return isLevelComplete; } }

	/// <summary>
	/// Also requires IsInLevel, so it reads false after a level ends even though CurrentLevelType
	/// keeps the last type.
	/// </summary>
	public static bool IsInEasyLevel {
		get {
			return IsInLevel && CurrentLevelType == LevelType.Easy;
		}
	}


	public static bool IsInMediumLevel {
		get {
			return IsInLevel && CurrentLevelType == LevelType.Medium;
		}
	}


	public static bool IsInHardLevel {
		get {
			return IsInLevel && CurrentLevelType == LevelType.Hard;
		}
	}

	public static int CurrentLevelNumber { get { return currentLevelNumber; } }

	public static LevelType CurrentLevelType { get { return currentLevelType; } }

	public static LevelInfo CurrentLevelInfo { get { return currentLevelInfo; } }

	public static int TOTAL_LEVEL { 
		get {
			return LevelStructureInfos.GetTotalLevelsOfCurrentMode ();
		} 
	}

	public static int TOTAL_EASY_LEVEL { 
		get {
			return LevelStructureInfos.GetTotalEasyLevelsOfCurrentMode ();
		}
	}
	public static int TOTAL_MEDIUM_LEVEL {
		get {
			return LevelStructureInfos.GetTotalMediumLevelsOfCurrentMode ();
		}
	}
	public static int TOTAL_HARD_LEVEL {
		get {
			return LevelStructureInfos.GetTotalHardLevelsOfCurrentMode ();
		}
	}

	static string GetKey_LevelUnlockCheckPrefix (GameMode gameMode)
	{
		return GameModeManager.GetGameModeName (gameMode) + "_level_";
	}

	static string GetKey_LevelUnlockCheckPrefixOfCurrentMode ()
	{
		return GameModeManager.GetCurrentGameModeName () + "_level_";
	}

	public static bool IsToUnlockAllLevels { get { return false; } }

	/// <summary>
	/// Level 1 of any type is unlocked without a stored key; any other level counts as unlocked
	/// once its key exists, whatever value it holds.
	/// </summary>
	public static bool IsLevelUnlocked (LevelInfo levelInfo)
	{
		if (IsDefaultLevel (levelInfo)) {
			return true;
		}

		if (PlayerPrefs.HasKey (GetKeyForLevelUnlockCheckOfCurrentMode (levelInfo))) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same rule, but keyed by the given mode instead of the current one.
	/// </summary>
	public static bool IsLevelUnlocked (GameMode gameMode, LevelInfo levelInfo)
	{
		if (IsDefaultLevel (levelInfo)) {
			return true;
		}

		if (PlayerPrefs.HasKey (GetKeyForLevelUnlockCheckOfMode (gameMode, levelInfo))) {
			return true;
		}
		return false;
	}



	/// <summary>
	/// Runs once, before the first use of LevelManager, so these handlers are not attached until
	/// something touches this class.
	/// </summary>
	static LevelManager ()
	{
		GameEvents.OnPauseBackButtonPressed += EndLevelAndShowLevelSelectView;
		GameEvents.OnLevelButtonPressed += LevelPlay;
		GameEvents.OnReplayLevelButtonPressed += LevelPlay;
	}

	/// <summary>
	/// All state changes run inside the callback passed to Navigation.FadeInOut, so they take
	/// effect when that callback runs, not when LevelPlay returns.
	/// </summary>
	public static void LevelPlay (LevelInfo levelInfo)
	{
		Navigation.FadeInOut (
			()=>{
			currentLevelNumber = levelInfo.levelNumber;
			currentLevelType = levelInfo.levelType;
			currentLevelInfo = levelInfo;
			isInLevel = true;
			isLevelComplete = false;
			GlobalData.isToPlayLevelSuccessSound = false;
			GlobalData.isToPlayLevelFailedSound = false;
			SaveLastPlayedLevel (levelInfo);
			GameManager.LevelPlay (levelInfo);
		}
		);
	}

	public static void PlayNextLevel ()
	{
		LevelInfo nextLevelInfo = GetNextLevelInfo (currentLevelInfo);
		// GetNextLevelInfo returns the last Hard level unchanged, so on that level this checks the
		// current level itself: if it is unlocked the menu is shown, otherwise the same level is
		// started again.
		if (IsLastLevel (currentLevelInfo) && IsLevelUnlocked (nextLevelInfo)) {
			Navigation.FadeInOut (
				() => {
					InternalViewManager.Instance.ShowMenuUI ();
				}
			);
		} else {
			LevelPlay (nextLevelInfo);
		}
	}

	/// <summary>
	/// Records the result and its sound flag. A daily challenge is then handed to its controller;
	/// otherwise a success unlocks the next level and GameManager ends the level. The achievement
	/// check runs on both paths.
	/// </summary>
	public static void LevelOver (bool success, float sceneLoadDelay = 0)
	{
		isInLevel = false;
		isLevelComplete = success;
		if (success) {
			GlobalData.isToPlayLevelSuccessSound = true;
		} else {
			GlobalData.isToPlayLevelFailedSound = true;
		}

		if (DailyChallengeController.Instance.isInDailyChallenge) {
			DailyChallengeController.Instance.SetChallengeCompleted (success);
			DailyChallengeController.Instance.ChallengeOver ();
		} else {
			LevelInfo nextLevelInfo = GetNextLevelInfo (currentLevelInfo);
			if (success) {
				// Skipping already-unlocked levels keeps replays from rewriting the last-unlocked
				// records: winning Easy 2 while Easy 5 is open leaves Easy 5 as last unlocked.
				if (!IsLevelUnlocked (nextLevelInfo)) {
					UnlockLevel (nextLevelInfo);                    
				}
			}
			GameManager.LevelOver (sceneLoadDelay, false);
		}

		AchievementService.Instance.CheckToUnlockLevelCompleteAchievement ();
	}

	/// <summary>
	/// Only the key's existence matters for unlock checks; this also updates the overall and
	/// per-type last-unlocked records.
	/// </summary>
	static void UnlockLevel (LevelInfo levelInfo)
	{
		PlayerPrefs.SetInt (GetKeyForLevelUnlockCheckOfCurrentMode (levelInfo), 1);
		SaveLastUnlockedLevelInfo (levelInfo);
	}

	public static int GetLastPlayedLevelNumber ()
	{
		if (PlayerPrefs.HasKey (KEY_LAST_PLAYED_LEVEL_NUMBER)) {
			return PlayerPrefs.GetInt (KEY_LAST_PLAYED_LEVEL_NUMBER);
		} 
		return DEFAULT_LEVEL;
	}

	/// <summary>
	/// With no HasKey check, a missing key reads as 0 and is cast to whichever LevelType has value
	/// 0.
	/// </summary>
	public static LevelType GetLastPlayedLevelType ()
	{
		return (LevelType)PlayerPrefs.GetInt (KEY_LAST_PLAYED_LEVEL_TYPE);
	}

	static void SaveLastPlayedLevel (LevelInfo levelInfo)
	{
		PlayerPrefs.SetInt (KEY_LAST_PLAYED_LEVEL_NUMBER, levelInfo.levelNumber);
		PlayerPrefs.SetInt (KEY_LAST_PLAYED_LEVEL_TYPE, (int)levelInfo.levelType);
	}

	public static int GetLastUnlockedLevelNumber ()
	{
		if (PlayerPrefs.HasKey (KEY_LAST_UNLOCKED_LEVEL_NUMBER)) {
			return PlayerPrefs.GetInt (KEY_LAST_UNLOCKED_LEVEL_NUMBER);
		} 
		return DEFAULT_LEVEL;
	}

	public static LevelType GetLastUnlockedLevelType ()
	{
		return (LevelType)PlayerPrefs.GetInt (KEY_LAST_UNLOCKED_LEVEL_TYPE);
	}

	static void SaveLastUnlockedLevelInfo (LevelInfo levelInfo)
	{
		PlayerPrefs.SetInt (KEY_LAST_UNLOCKED_LEVEL_NUMBER, levelInfo.levelNumber);
		PlayerPrefs.SetInt (KEY_LAST_UNLOCKED_LEVEL_TYPE, (int)levelInfo.levelType);
		SaveLastUnlockedLevelOfLevelType (levelInfo.levelType, levelInfo.levelNumber);
	}

	/// <summary>
	/// Returns level 1 when nothing has been saved for this type in the current mode.
	/// </summary>
	public static int GetLastUnlockedLevelOfLevelType (LevelType levelType)
	{
		string keyLevelType = string.Empty;
		string levelUnlockCheckPrefix = GetKey_LevelUnlockCheckPrefixOfCurrentMode ();

		if (levelType == LevelType.Easy) {
			keyLevelType = KEY_LAST_UNLOCKED_LEVEL_EASY;
		} else if (levelType == LevelType.Medium) {
			keyLevelType = KEY_LAST_UNLOCKED_LEVEL_MEDIUM;
		} else if (levelType == LevelType.Hard) {
			keyLevelType = KEY_LAST_UNLOCKED_LEVEL_HARD;
		}

		if (PlayerPrefs.HasKey (levelUnlockCheckPrefix + keyLevelType)) {
			return PlayerPrefs.GetInt (levelUnlockCheckPrefix + keyLevelType);
		} 
		return DEFAULT_LEVEL;
	}

	static void SaveLastUnlockedLevelOfLevelType (LevelType levelType, int levelNumber)
	{
		string levelUnlockCheckPrefix = GetKey_LevelUnlockCheckPrefixOfCurrentMode ();

		if (levelType == LevelType.Easy) {
			PlayerPrefs.SetInt (levelUnlockCheckPrefix + KEY_LAST_UNLOCKED_LEVEL_EASY, levelNumber);
		} else if (levelType == LevelType.Medium) {
			PlayerPrefs.SetInt (levelUnlockCheckPrefix + KEY_LAST_UNLOCKED_LEVEL_MEDIUM, levelNumber);
		} else if (levelType == LevelType.Hard) {
			PlayerPrefs.SetInt (levelUnlockCheckPrefix + KEY_LAST_UNLOCKED_LEVEL_HARD, levelNumber);
		}
	}

	/// <summary>
	/// Steps one level forward within a type; the end of Easy leads to Medium 1, the end of Medium
	/// to Hard 1, and the last Hard level maps to itself. Example with 10 Easy levels: Easy 9 gives
	/// Easy 10, and Easy 10 gives Medium 1. Any type other than Easy or Medium is handled as Hard.
	/// </summary>
	public static LevelInfo GetNextLevelInfo (LevelInfo levelInfo)
	{
		LevelInfo nextLevelInfo = new LevelInfo ();

		if (levelInfo.levelType == LevelType.Easy) {

			if (levelInfo.levelNumber == LevelStructureInfos.GetTotalEasyLevelsOfCurrentMode ()) {
				nextLevelInfo.levelNumber = DEFAULT_LEVEL;
				nextLevelInfo.levelType = LevelType.Medium;

			} else {
				nextLevelInfo.levelNumber = levelInfo.levelNumber + 1;
				nextLevelInfo.levelType = LevelType.Easy;
			}

		} else if (levelInfo.levelType == LevelType.Medium) {

			if (levelInfo.levelNumber == LevelStructureInfos.GetTotalMediumLevelsOfCurrentMode ()) {
				nextLevelInfo.levelNumber = DEFAULT_LEVEL;
				nextLevelInfo.levelType = LevelType.Hard;

			} else {
				nextLevelInfo.levelNumber = levelInfo.levelNumber + 1;
				nextLevelInfo.levelType = LevelType.Medium;
			}

		} else  {

			
			if (levelInfo.levelNumber == LevelStructureInfos.GetTotalHardLevelsOfCurrentMode ()) {
				nextLevelInfo.levelNumber = levelInfo.levelNumber;
				nextLevelInfo.levelType = LevelType.Hard;
				
			} else {
				nextLevelInfo.levelNumber = levelInfo.levelNumber + 1;
				nextLevelInfo.levelType = LevelType.Hard;
			}
		}//else if
		
		return nextLevelInfo;

	}//GetNextLevelInfo

	/// <summary>
	/// Checks only the number, so level 1 of every type counts as default.
	/// </summary>
	static bool IsDefaultLevel (LevelInfo levelInfo)
	{
		if (levelInfo.levelNumber == DEFAULT_LEVEL) {
			return true;
		}
		return false;
	}

	static bool IsLastLevel (LevelInfo levelInfo)
	{
		if (levelInfo.levelType == LevelType.Hard) {
			if (levelInfo.levelNumber == LevelStructureInfos.GetTotalHardLevelsOfCurrentMode ()) {
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Unlocks the next level regardless of its state, which also rewrites the last-unlocked
    /// records, then starts it.
    /// </summary>
    public static void UnlockLevelAndPlay()
    {
        LevelInfo nextLevelInfo = GetNextLevelInfo(currentLevelInfo);
        UnlockLevel(nextLevelInfo);
        LevelPlay(nextLevelInfo);
	}

    /// <summary>
    /// A back press outside a level does nothing; unlike LevelOver, this unlocks nothing and leaves
    /// isLevelComplete false.
    /// </summary>
    static void EndLevelAndShowLevelSelectView()
    {
        if (!isInLevel) {
            return;
        }
        isInLevel = false;
        GameManager.LevelOver(0, true);
    }

    /// <summary>
    /// For example, Hard level 12 gives "&lt;mode&gt;_level_Hard12".
    /// </summary>
    static string GetKeyForLevelUnlockCheckOfCurrentMode(LevelInfo levelInfo)
    {
        return GetKey_LevelUnlockCheckPrefixOfCurrentMode() + levelInfo.levelType.ToString() + levelInfo.levelNumber.ToString();
    }

    static string GetKeyForLevelUnlockCheckOfMode (GameMode gameMode, LevelInfo levelInfo)
    {
        return GetKey_LevelUnlockCheckPrefix(gameMode) + levelInfo.levelType.ToString() + levelInfo.levelNumber.ToString();
    }

	public static int GetTotalUnlockedLevelsOfCurrentMode ()
	{
		return GetUnlockedLevels(LevelType.Easy) + GetUnlockedLevels(LevelType.Medium) + GetUnlockedLevels(LevelType.Hard);
	}

	public static int GetTotalUnlockedLevelsOfMode (GameMode gameMode)
	{
		return GetUnlockedLevels (gameMode, LevelType.Easy) + GetUnlockedLevels (gameMode, LevelType.Medium) + GetUnlockedLevels (gameMode, LevelType.Hard);
	}

	/// <summary>
	/// Walks from level 1 of the type for as many steps as the type has levels, counting unlocked
	/// ones; level 1 always counts. Example: 5 Easy levels with keys for Easy 2 and 3 gives 3.
	/// </summary>
	static int GetUnlockedLevels (LevelType levelType)
	{
		int totalLevel = 0;
		int unlockedLevel = 0;
		LevelInfo levelInfo = new LevelInfo{ levelNumber = DEFAULT_LEVEL};

		if (levelType == LevelType.Easy) {
			totalLevel = LevelStructureInfos.GetTotalEasyLevelsOfCurrentMode ();
			levelInfo.levelType = LevelType.Easy;
		} else if (levelType == LevelType.Medium) {
			totalLevel = LevelStructureInfos.GetTotalMediumLevelsOfCurrentMode ();
			levelInfo.levelType = LevelType.Medium;
		} else
        {
			totalLevel = LevelStructureInfos.GetTotalHardLevelsOfCurrentMode ();
			levelInfo.levelType = LevelType.Hard;
		}

		for (int i = 0; i < totalLevel; i++) {
			if (IsLevelUnlocked (levelInfo)) {
				unlockedLevel++;
			}

			levelInfo = GetNextLevelInfo (levelInfo);
		}

		return unlockedLevel;
	}

	/// <summary>
	/// Same walk, but the totals and unlock keys come from the given mode.
	/// </summary>
	public static int GetUnlockedLevels (GameMode gameMode, LevelType levelType)
	{
		int totalLevel = 0;
		int unlockedLevel = 0;
		LevelInfo levelInfo = new LevelInfo{ levelNumber = DEFAULT_LEVEL};

		if (levelType == LevelType.Easy) {
			totalLevel = LevelStructureInfos.GetTotalEasyLevelsOfMode (gameMode);
			levelInfo.levelType = LevelType.Easy;
		} else if (levelType == LevelType.Medium) {
			totalLevel = LevelStructureInfos.GetTotalMediumLevelsOfMode (gameMode);
			levelInfo.levelType = LevelType.Medium;
		} else
		{
			totalLevel = LevelStructureInfos.GetTotalHardLevelsOfMode (gameMode);
			levelInfo.levelType = LevelType.Hard;
		}

		for (int i = 0; i < totalLevel; i++) {
			if (IsLevelUnlocked (gameMode, levelInfo)) {
				unlockedLevel++;
			}

			levelInfo = GetNextLevelInfo (levelInfo);
		}

		return unlockedLevel;
	}
}//Level
