/*
 * Sets the exit popup's title and description; a label left unassigned is skipped rather than
 * written.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitPopup : MonoBehaviour
{
    public Text titleText;
    public Text descriptionText;

    public void SetText(string title, string description)
    {
        if (titleText != null)
        {
            titleText.text = title;
        }

        if (descriptionText != null)
        {
            descriptionText.text = description;
        }
    }
}
