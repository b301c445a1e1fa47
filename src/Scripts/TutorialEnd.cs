/*
 * Ends the tutorial on click, passing the current scene and 0f to GameManager.TutorialEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialEnd : MonoBehaviour {
	public Button tutorialEnd;

	private void OnEnable()
	{
		tutorialEnd.onClick.AddListener (TutorialEndAction);
	}

	private void OnDisable()
	{
		// RemoveAllListeners drops only listeners added at runtime, not ones set in the Inspector.
		tutorialEnd.onClick.RemoveAllListeners ();
	}

	void TutorialEndAction()
	{
		SoundManager.PlayButtonSound ();
		GameManager.TutorialEnd (Navigation.GetCurrentScene (), 0f);
	}
}
