/*
 * Holds a popup's text and image references; SetText fills only the text fields that are assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreSpecialCharacterPopUp : MonoBehaviour
{
    public Text titleText;
    public Text descriptionText;
    public Image image;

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
