/*
 * Draws a daily-gift streak from GiftManager.giftType on each enable. Day1 to Day7 reset all
 * boxes, mark the earlier days as done and highlight the current day with the "today" label and a
 * tween. GiftType.None leaves the boxes as they were last drawn. SetText fills the title and
 * description on their own and skips any null label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPopup : MonoBehaviour
{
    [Header("References")]
    public Text titleText; // reference for title text
    public Text descriptionText; // reference for description text
    /// <summary>
    /// Needs at least as many boxes as the highest day number, because day N uses index N-1.
    /// </summary>
    public GiftBox[] giftBoxs; // reference for gift parent

    [Header("Colors")]
    public Color bgImagePreviousColor;
    public Color bgImageCurrentColor;
    public Color bgImageFutureColor;
    public Color starPreviousColor;

    [Header("Assets")]
    public Sprite starActiveSprite, starDeactiveSprite;

    private GiftType giftType;

    private void OnEnable()
    {
        SetArtWorks();
    }

    public void SetArtWorks() // assign text and images after finding current gift day
    {
        // SetAppropriateArtWork reads the enum's integer value as a 1-based day, so Day3 must
        // convert to 3 for box index 2 to be highlighted.
        giftType = GiftManager.giftType;

        switch (giftType)
        {
            case GiftType.None:
                break;

            case GiftType.Day1:
                SetAppropriateArtWork((int)GiftType.Day1);
                break;

            case GiftType.Day2:
                SetAppropriateArtWork((int)GiftType.Day2);
                break;

            case GiftType.Day3:
                SetAppropriateArtWork((int)GiftType.Day3);
                break;

            case GiftType.Day4:
                SetAppropriateArtWork((int)GiftType.Day4);
                break;

            case GiftType.Day5:
                SetAppropriateArtWork((int)GiftType.Day5);
                break;

            case GiftType.Day6:
                SetAppropriateArtWork((int)GiftType.Day6);
                break;

            case GiftType.Day7:
                SetAppropriateArtWork((int)GiftType.Day7);
                break;
        }
    }

    private void SetAppropriateArtWork(int giftDay) // different logic for different case
    {
        // The first pass puts every box in its future style, so marks from an earlier showing do
        // not linger.
        for (int i = 0; i < giftBoxs.Length; i++)
        {
            giftBoxs[i].giftDoneImage.gameObject.SetActive(false);
            giftBoxs[i].giftBoxBgImage.color = bgImageFutureColor;
            giftBoxs[i].giftBoxStarIcon.color = Color.white;
            giftBoxs[i].giftBoxStarIcon.sprite = starActiveSprite;
            // For example, index 2 gets the localized day text followed by "3".
            giftBoxs[i].giftBoxDayText.text = Localize.GetTextValue(Localize.GetMemberName(() => Messages.day)) + (i + 1).ToString();
        }

        // For example, giftDay 3 marks boxes 0 and 1 as done, with the previous colours and the
        // inactive star sprite. For giftDay 1 this loop does not run.
        for (int i = 0; i < giftDay - 1; i++)
        {
            giftBoxs[i].giftDoneImage.gameObject.SetActive(true);
            giftBoxs[i].giftBoxBgImage.color = bgImagePreviousColor;
            giftBoxs[i].giftBoxStarIcon.color = starPreviousColor;
            giftBoxs[i].giftBoxStarIcon.sprite = starDeactiveSprite;
        }

        // The current box keeps the active sprite and the white star from the first pass. Only its
        // background colour changes, and its day label is replaced with the today text.
        giftBoxs[giftDay - 1].giftBoxBgImage.color = bgImageCurrentColor;
        giftBoxs[giftDay - 1].giftBoxDayText.text = Localize.GetTextValue(Localize.GetMemberName(() => Messages.today));
        giftBoxs[giftDay - 1].PlayTween();
    }

    public void SetText(string title, string description) // assign texts in popup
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
