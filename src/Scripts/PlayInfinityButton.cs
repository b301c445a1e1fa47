/*
 * Starts gameplay from a button. A click plays a sound, raises OnPlayButtonPressed and calls
 * GameManager.GamePlay inside a fade. DoAutoPlay raises the event and plays at once, without
 * sound, fade or the press guard.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayInfinityButton : MonoBehaviour {
    public Button play;

	private bool isPlayPressed = false;

	private void OnEnable()
	{
		play.onClick.AddListener (ButtonAction);
	}

	private void OnDisable()
	{
		play.onClick.RemoveListener (ButtonAction);
	}

	public void ButtonAction()
	{
		if (!isPlayPressed)
		{
			// Stays set until the fade callback runs, so presses during the fade are ignored.
			isPlayPressed = true;

			SoundManager.PlayButtonSound();
			GameEvents.OnPlayButtonPressed();

			Navigation.FadeInOut(()=>
			{
				DoPlay();
				isPlayPressed = false;
			});
		}
	}
    public void DoAutoPlay() {
		GameEvents.OnPlayButtonPressed();
		DoPlay();
    }
	public void DoPlay()
	{
        GameManager.GamePlay ();
    }
}
