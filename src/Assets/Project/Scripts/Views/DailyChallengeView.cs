/*
 * Shows the daily challenge panel and picks its layout from DailyChallengeController. When a
 * challenge is available it shows the name and play button. Otherwise it shows the come-back
 * message and, if the challenge is completed, a localized success text. Open also clears the
 * controller's isInDailyChallenge flag, and isOpen tracks whether the canvas is shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is attached on DailyChallengeView
/// </summary>
public class DailyChallengeView : MonoBehaviour
{
    public Canvas dailyChallengeCanvas;
    public Text incentiveText; // referenced on DailyChallengeView Text
    public Text comeBackTomorrow; // referenced on DailyChallengeView Text
    public GameObject playChallenge; // referenced on PlayChallengeButton
    public GameObject nameHolder;
    public Text challengeName;// referenced on NameHolder Text

    private const int challengeGiftAmount = 50;
    public bool isOpen;

    public void Open()
    {
        isOpen = true;
        DailyChallengeController.Instance.isInDailyChallenge = false;
        dailyChallengeCanvas.gameObject.SetActive(true);
        if (DailyChallengeController.Instance.IsDailyChallengeAvailable())
        {
            ActiveChallenge();
        }
        else
        {
            DeactivateChallenge();
        }
    }

    private void ActiveChallenge()
    {
        challengeName.text = DailyChallengeController.Instance.GetCurrentChallengeName();
        incentiveText.text = DailyChallengeController.Instance.currentChallenge.challengeName;
        comeBackTomorrow.gameObject.SetActive(false);
        playChallenge.SetActive(true);
        nameHolder.SetActive(true);
    }

    private void DeactivateChallenge()
    {
        nameHolder.SetActive(false);
        comeBackTomorrow.gameObject.SetActive(true);
        playChallenge.SetActive(false);
        // If the challenge is not completed, ActiveChallenge runs next: it sets the name and
        // incentive texts, turns the name holder and play button back on, and hides the come-back
        // text again.
        if (DailyChallengeController.Instance.IsChallengeCompleted())
        {
            incentiveText.text = Localize.GetTextValue(Localize.GetMemberName(() => Messages.success));
        }
        else
        {
            ActiveChallenge();
        }
    }

    public void PlayChallenge()
    {
        // Starting the challenge is left to the controller; this view only forwards the button
        // press.
        DailyChallengeController.Instance.PlayDailyChallenge();
    }

    public void Close()
    {
        dailyChallengeCanvas.gameObject.SetActive(false);
        isOpen = false;
    }
}
