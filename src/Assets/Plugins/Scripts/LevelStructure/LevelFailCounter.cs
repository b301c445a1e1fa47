/*
 * Counts how many times each level, per game mode, ended in game over without being completed, and
 * keeps the tally in PlayerPrefs. The counting handler is attached to GameEvents only when the
 * static constructor runs, on first use of the class.
 */
using UnityEngine;
using KochavaAnalytics;

public class LevelFailCounter
{
	static LevelFailCounter()
	{
		GameEvents.OnGameOver += SaveLevelFailInfo;
	}

	static void SaveLevelFailInfo()
	{
		if (GameManager.GamePlayType != GAMEPLAY_TYPE.LEVEL) {
			return;
		}

		if (LevelManager.IsLevelComplete) {
			return;
		}

		LevelInfo levelInfo = LevelManager.CurrentLevelInfo;
		// GetInt returns 0 for a missing key, so the first fail stores 1.
		int levelFailCount = PlayerPrefs.GetInt (GetLevelFailKey (levelInfo));
		levelFailCount++;
		PlayerPrefs.SetInt (GetLevelFailKey (levelInfo), levelFailCount);

	}

	static string GetLevelFailKey (LevelInfo levelInfo)
	{
		return "key_level_failed_count_" + GameModeManager.GetCurrentGameModeName () + levelInfo.levelType.ToString () + levelInfo.levelNumber.ToString ();
	}

	public static int GetLevelFailCount (LevelInfo levelInfo)
	{
		return PlayerPrefs.GetInt (GetLevelFailKey (levelInfo));
	}

}//class
