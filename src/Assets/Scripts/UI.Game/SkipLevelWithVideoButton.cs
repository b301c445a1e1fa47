/*
 * On the first click, plays the sound, hides the holder, raises the skip event, makes the button
 * non-interactive and shows a reward video. The video's callback then unlocks and starts the
 * level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipLevelWithVideoButton : MonoBehaviour
{
	public Button button;
	public GameObject holder;

	private bool isButtonPressed;

	void OnEnable()
	{
		button.onClick.AddListener(ButtonAction);

		button.interactable = true;
	}

	void OnDisable()
	{
		button.onClick.RemoveListener(ButtonAction);

		// Clearing the flag here, together with OnEnable restoring interactability, lets a
		// re-enabled button accept a click again.
		isButtonPressed = false;
	}

	void ButtonAction ()
	{
		if(isButtonPressed)
			return;

		isButtonPressed = true;

		SoundManager.PlayButtonSound();

		holder.SetActive(false);

		GameEvents.OnSkipLevelPressed();

		button.interactable = false;
		WatchAdToUnlockLevel();
    }

	void WatchAdToUnlockLevel()
	{
		AdExpert.ShowRewardVideo(() => {
			UnlockLevel();
		});
	}

	void UnlockLevel()
	{
		LevelManager.UnlockLevelAndPlay();
	}
}
