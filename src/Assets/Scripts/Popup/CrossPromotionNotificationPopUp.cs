/*
 * Fills a cross-promotion popup's labels and forwards its download action to
 * CrossPromotionPopUp.Download.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossPromotionNotificationPopUp : MonoBehaviour
{
    public Text titleText;
    public Text descriptionText;
    public Image icon;

    public void Download()
    {
        CrossPromotionPopUp.Download();
    }

    public void SetText(string title, string description)
    {
        // An unassigned label is skipped, so the other still gets its text.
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
