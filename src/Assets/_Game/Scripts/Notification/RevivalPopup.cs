/*
 * Runs a revival countdown while enabled: Count repeats each second to show the number, and a
 * linear tween drains the fill image, then calls Notification.Cancel. OnDisable resets all of it
 * for the next enable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RevivalPopup : MonoBehaviour
{
    public Text titleText;
    public Text descriptionText;

    public Image full;
    public Text text;
    private Tween fillTween;
    
    private int counter = 5;

    private void OnEnable()
    {
        InvokeRepeating("Count", 0f, 1f);

        fillTween = full.DOFillAmount(0, counter).SetEase(Ease.Linear).OnComplete(() => { Notification.Cancel(); });
    }
    
    private void OnDisable()
    {
        full.fillAmount = 1;
        counter = 5;

        CancelInvoke("Count");

        fillTween.Kill();
    }

    private void Count()
    {
        text.text = counter.ToString();
        counter--;
        // The label shows 5 down to 0 before the repeat stops.
        if(counter < 0)
        {
            CancelInvoke("Count");
        }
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
}
