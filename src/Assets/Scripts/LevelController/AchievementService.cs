using UnityEngine;

/// <summary>
/// Level achievements: one for each level type of each game mode, unlocked when its last level is completed.
/// </summary>
public class AchievementService : MonoBehaviour
{
	public static AchievementService Instance;

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}
	}

	/// <summary>
	/// Called at the end of every level
	/// </summary>
	public void CheckToUnlockLevelCompleteAchievement ()
	{
		if (!LevelManager.IsLevelComplete) {
			return;
		}

		LevelInfo levelInfo = LevelManager.CurrentLevelInfo;
		if (levelInfo.levelNumber != GetTotalLevelsOfLevelType (levelInfo.levelType)) {
			return;
		}

		UnlockAchievement (GetLevelCompleteAchievementId (levelInfo.levelType));
	}

	int GetTotalLevelsOfLevelType (LevelType levelType)
	{
		switch (levelType) {
		case LevelType.Easy:
			return LevelStructureInfos.GetTotalEasyLevelsOfCurrentMode ();
		case LevelType.Medium:
			return LevelStructureInfos.GetTotalMediumLevelsOfCurrentMode ();
		case LevelType.Hard:
			return LevelStructureInfos.GetTotalHardLevelsOfCurrentMode ();
		}
		return 0;
	}

	string GetLevelCompleteAchievementId (LevelType levelType)
	{
		return "achievement_" + GameModeManager.GetCurrentGameModeName () + "_" + levelType.ToString ().ToLower () + "_levels_completed";
	}

	void UnlockAchievement (string achievementId)
	{
		Debug.Log ("[Achievements] unlock " + achievementId);
	}
}
