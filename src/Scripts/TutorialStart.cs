/*
 * Starts the tutorial on click by playing the button sound and calling GameManager.Tutorial;
 * disabling drops all runtime listeners on the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStart : MonoBehaviour {
	public Button tutorialStart;

	private void OnEnable()
	{
		tutorialStart.onClick.AddListener (TutorialStartAction);
	}

	private void OnDisable()
	{
		tutorialStart.onClick.RemoveAllListeners ();
	}

	public void TutorialStartAction()
	{
		SoundManager.PlayButtonSound ();
		GameManager.Tutorial ();
	}
}
