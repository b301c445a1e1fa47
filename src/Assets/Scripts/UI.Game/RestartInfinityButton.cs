/*
 * Restarts play through the game manager on click, with a button sound. Later clicks do nothing
 * until the component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartInfinityButton : MonoBehaviour
{
	public Button button;

	private bool isButtonPressed;

	void OnEnable ()
	{
		button.onClick.AddListener(ButtonAction);
	}

	void OnDisable()
	{
		button.onClick.RemoveListener(ButtonAction);
		isButtonPressed = false;
	}

	void ButtonAction ()
	{
		if(isButtonPressed)
			return;

		isButtonPressed = true;

		SoundManager.PlayButtonSound();
		GameManager.GamePlay();
	}
}
