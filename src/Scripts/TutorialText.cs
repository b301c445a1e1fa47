/*
 * Sets the text once in Start to the localized tutorial message, in lowercase.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialText : MonoBehaviour {
	public Text tutorial;

	private void Start()
	{
		tutorial.text = Localize.GetTextValue (Localize.GetMemberName (() => Messages.tutorial)).ToLower ();
	}
}
