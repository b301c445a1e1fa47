using UnityEngine;
using UnityEngine.UI;

public class DailyChallengeButton : MonoBehaviour
{
    #region REFERENCES
    public Button button;
    public GameObject holder;
    #endregion

    #region FLAG
    private bool isSelected;
    #endregion







    #region ON_ENABLE
    private void OnEnable()
    {
        button.onClick.AddListener(ButtonAction);
    }
    #endregion

    #region ON_DISABLE
    private void OnDisable()
    {
        button.onClick.RemoveListener(ButtonAction);
    }
    #endregion







    #region BUTTON_ACTION
    private void ButtonAction()
    {
        // can be pressed once
        if (isSelected == true)
        {
            return;
        }

        // save state
        isSelected = true;

        // this method is called once the user has pressed Daily Challenge Button
        DailyChallengeController.Instance.PlayDailyChallenge();
    } 
    #endregion
}
