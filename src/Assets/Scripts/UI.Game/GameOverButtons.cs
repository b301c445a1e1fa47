/*
 * Chooses which game-over buttons appear when enabled. Infinite play shows restart, a completed
 * level shows next, and a failed level shows replay and possibly the skip-by-video offer. Showing
 * that offer raises the skip event, which this component handles by moving the back button down.
 */
using UnityEngine;

public class GameOverButtons : MonoBehaviour
{
	[Header("Infinity Restart")]
	public GameObject restartInfinity;

	[Header("Level Next")]
	public GameObject nextLevelButton;

	[Header("Level Restart")]
	public GameObject replayLevelButton;
	public GameObject skipLevelByVideoButton;

	[Space]
	public RectTransform backButtonRect;
	private Vector3 backButtonUpPosition = new Vector3(0f, -175f, 0f);
	private Vector3 backButtonDownPosition = new Vector3(0f, -330f, 0f);

	void OnEnable ()
	{
		//Reset position to up
		backButtonRect.anchoredPosition3D = backButtonUpPosition;

		// Subscribed before the checks below so that, when CheckToShowSkipLevel raises the event
		// in this same enable, it reaches SetButtonPosition.
		GameEvents.OnSkipLevelButtonShow += SetButtonPosition;

		// All four buttons are hidden first, so only the branch taken below decides which one
		// shows.
		restartInfinity.SetActive(false);
		nextLevelButton.SetActive(false);
		replayLevelButton.SetActive(false);
		skipLevelByVideoButton.SetActive(false);

		if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
			restartInfinity.SetActive(true);
		else if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
		{
			if (LevelManager.IsLevelComplete)
				nextLevelButton.SetActive(true);
			else
			{
				replayLevelButton.SetActive(true);

				CheckToShowSkipLevel();
			}
		}
	}

	void OnDisable()
	{
		GameEvents.OnSkipLevelButtonShow -= SetButtonPosition;
	}

	void SetButtonPosition()
	{
		backButtonRect.anchoredPosition3D = backButtonDownPosition;
    }

	void CheckToShowSkipLevel()
	{
		if (CheckToOfferUnlockByVideo())
		{
			skipLevelByVideoButton.SetActive(true);
			GameEvents.OnSkipLevelButtonShow();
		}			
	}

	bool CheckToOfferUnlockByVideo()
	{
		// True only when a reward video is available, the next level is still locked, and the fail
		// count is a nonzero multiple of four. So the 4th and 8th failures qualify, but the 5th
		// does not.
		if (AdExpert.IsAvailableRewardVideo() && 
			!LevelManager.IsLevelUnlocked(LevelManager.GetNextLevelInfo(LevelManager.CurrentLevelInfo)) && 
			LevelFailCounter.GetLevelFailCount(LevelManager.CurrentLevelInfo) % 4 == 0 &&
			LevelFailCounter.GetLevelFailCount(LevelManager.CurrentLevelInfo) != 0)
			return true;

		return false;
	}
}
