/*
 * Shows a rating popup whose images fill in up to a chosen index and then reveals either the yes
 * or the no button. Awake hides and disables both buttons, so neither is usable until RateImage is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePopup : MonoBehaviour
{
    public Text titleText;
    public Text descriptionText;

    public Button yesButton;
    public Button noButton;

    public Image[] rateImages;

    private void Awake()
    {
        yesButton.interactable = false;
        noButton.interactable = false;

        yesButton.gameObject.SetActive(false);
        noButton.gameObject.SetActive(false);
    }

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

    public void RateImage(int index)
    {
        DoColor(index);
    }

    private void DoColor(int index)
    {
        for (int i = 0; i < rateImages.Length; i++)
        {
            rateImages[i].color = Color.yellow;
        }

        // Images at position index and above turn black, so index 3 leaves images 0 to 2 yellow.
        for (int i = 0; i < rateImages.Length; i++)
        {
            if(index > i)
            {
                continue;
            }

            rateImages[i].color = Color.black;
        }

        // Index 4 or higher shows only yes; anything lower, negatives included, shows only no.
        if (index > 3)
        {
            yesButton.interactable = true;
            noButton.interactable = false;

            yesButton.gameObject.SetActive(true);
            noButton.gameObject.SetActive(false);
        }
        else
        {
            yesButton.interactable = false;
            noButton.interactable = true;

            yesButton.gameObject.SetActive(false);
            noButton.gameObject.SetActive(true);
        }
    }
}
