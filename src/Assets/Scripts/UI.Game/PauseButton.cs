/*
 * Connects the pause button while the object is enabled: a click plays the button sound and then
 * calls GameManager.Pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour
{
	public Button pauseButton;

	void OnEnable ()
	{
		// Removing the same listener in OnDisable stops duplicate handlers when the object is
		// enabled again.
		pauseButton.onClick.AddListener(PauseButtonAction);
	}

	void OnDisable()
	{
		pauseButton.onClick.RemoveListener(PauseButtonAction);
	}

	void PauseButtonAction ()
	{
		SoundManager.PlayButtonSound();

		GameManager.Pause();
	}
}
