/*
 * Handles one difficulty selector button and remembers the last chosen difficulty per game mode.
 * Awake loads the saved choice into the shared static field. A click stores this selector's type
 * there and in PlayerPrefs, then raises the static OnButtonPressed event that every enabled
 * selector subscribes to. Start labels the button with the mode's name for its difficulty.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelTypeSelector : MonoBehaviour {

    public LevelType levelSelectorType;

	public Button levelSeletorButton;
	public Text levelNameText;

    /// <summary>
    /// Shared by all selectors; each instance's Awake overwrites it with the same saved value.
    /// </summary>
    public static LevelType currentFocusedSelectorType = LevelType.Easy;

	/// <summary>
	/// Starts with an empty delegate, so invoking it with no subscribers does not throw.
	/// </summary>
	public static event Action OnButtonPressed = delegate { };

	private bool isPlayPressed = false;
	private void Awake()
	{
        currentFocusedSelectorType = GetCurrentEasyMediumHardSelectorType();

        switch (this.levelSelectorType)
        {
            case LevelType.Easy:
                break;
            case LevelType.Medium:
                break;
            case LevelType.Hard:
                break;
        }
	}

	private void OnEnable()
	{
		levelSeletorButton.onClick.AddListener (ButtonAction);
		OnButtonPressed += ChangeBorderColor;
	}

	private void OnDisable()
	{
		levelSeletorButton.onClick.RemoveListener (ButtonAction);
		OnButtonPressed -= ChangeBorderColor;
	}

	void Start()
	{
		CheckToMoveHolder ();
        levelNameText.text = LevelStructureInfos.GetLevelTypeNameOfCurrentMode (levelSelectorType);
	}

	void ButtonAction()
	{
		if (!isPlayPressed)
		{
			isPlayPressed = true;

            currentFocusedSelectorType = levelSelectorType;

			SoundManager.PlayButtonSound(); 

			isPlayPressed = false;
	
			SaveCurrentEasyMediumHardSelector ();

			OnButtonPressed ();

		}
	}

	void ChangeBorderColor()
	{
		if (currentFocusedSelectorType == levelSelectorType)
		{
		}
	}

	void CheckToMoveHolder()
	{
		if (levelSelectorType == currentFocusedSelectorType)
		{
			
		}

		ChangeBorderColor ();
	}

	void SaveCurrentEasyMediumHardSelector()
	{
		// The key is built from the current game mode's name, so each mode keeps its own saved
		// selector.
		string key = GameModeManager.GetCurrentGameModeName () + "_lastSelector";

		PlayerPrefs.SetInt(key, (int)currentFocusedSelectorType);
	}

	public static void SaveCurrentEasyMediumHardSelector(LevelType levelSelectorType )
	{
		string key = GameModeManager.GetCurrentGameModeName () + "_lastSelector";

		PlayerPrefs.SetInt(key, (int)levelSelectorType);
	}

	LevelType GetCurrentEasyMediumHardSelectorType()
	{
		string key = GameModeManager.GetCurrentGameModeName () + "_lastSelector";

		// PlayerPrefs.GetInt returns 0 for a missing key, so a mode with nothing saved yields the
		// LevelType whose value is 0.
		if (PlayerPrefs.GetInt(key) == (int)LevelType.Easy) return LevelType.Easy;
		else return (LevelType)PlayerPrefs.GetInt(key);
	}
}
