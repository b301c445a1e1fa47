/*
 * A button that saves a game mode and then loads the scene for that mode through
 * Navigation.LoadScene. Level buttons also save a level type and set
 * GlobalData.isToShowGameOverView before the load. On enable it clears its click guard, hooks
 * ButtonAction to the Button and draws its colour and labels from gameMode. OnDisable unhooks the
 * listener again.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class NewsPlayButton : MonoBehaviour
{
    public enum ButtonType
    {
        None,
        Mode,
        Level
    }

    [Header("ButtonType")]
    public ButtonType buttonType;

    [Header("Level")]
    public LevelType levelType;
    public int levelNumber;

    [Header("Mode")]
    public GameMode gameMode;

    [Header("References")]
    public Image buttonBackground;
    public Text buttonText;
    public Text newModeLevelText;

    /// <summary>
    /// Set on the first click and cleared only in OnEnable, so one press leads to at most one
    /// save-and-load until the button is re-enabled.
    /// </summary>
    private bool isClicked;

    private void OnEnable()
    {
        isClicked = false;
        // Added on every enable and removed in OnDisable, so toggling the object leaves a single
        // registration.
        GetComponent<Button>().onClick.AddListener(ButtonAction);
        SetAppearance();
    }

    private void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(ButtonAction);
    }

    private void SetAppearance()
    {
        buttonBackground.color = ColorManager.GetGameModeColor(gameMode);
        buttonText.text = GameModeManager.GetGameModeNameForView(gameMode, true);

        // With ButtonType.None the newModeLevelText keeps whatever text it already had.
        switch (buttonType)
        {
            case ButtonType.Mode:
                newModeLevelText.text = Localize.GetTextValue(Localize.GetMemberName(() => Messages.new_mode));
                break;

            case ButtonType.Level:
                newModeLevelText.text = Localize.GetTextValue(Localize.GetMemberName(() => Messages.new_level));
                break;
        }
    }

    #region Play Button Functionalities

    /// <summary>
    /// Called when the button is clicked
    /// </summary>
    private void ButtonAction()
    {
        // Later clicks return before the sound plays. Navigation.LoadScene also ignores calls
        // while a load is under way.
        if (isClicked)
            return;

        isClicked = true;
        SoundManager.PlayButtonSound();

        // A None button still plays the sound and sets the guard, but it saves and loads nothing.
        switch (buttonType)
        {
            case ButtonType.Mode:
                ShowModeMenuView();
                break;

            case ButtonType.Level:
                ShowLevelView();
                break;
        }
    }

    /// <summary>
    /// Assign Play screen's mode to current mode
    /// </summary>
    private void ShowModeMenuView()
    {
        GameModeManager.SaveGameMode(gameMode);
        // The mode decides the scene; for example, GameMode.DipDop loads Scenes.PogoJump.
        Navigation.LoadScene(Navigation.GetCorrespondingScene(gameMode));
    }

    /// <summary>
    /// Save mode and level type, then load the mode's scene
    /// </summary>
    private void ShowLevelView()
    {
        GameModeManager.SaveGameMode(gameMode);
        LevelTypeSelector.SaveCurrentEasyMediumHardSelector(levelType);

        // Stored before LoadScene, so the flag is already set when the mode's scene loads.
        GlobalData.isToShowGameOverView = true;

        Navigation.LoadScene(Navigation.GetCorrespondingScene(gameMode));
    }

    #endregion
}
