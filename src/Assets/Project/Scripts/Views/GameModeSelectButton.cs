/*
 * Each instance stands for one game mode: it shows that mode's uppercase display name and, on
 * click, saves the mode and loads its scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is attached on GameModeSelectButton
/// </summary>
public class GameModeSelectButton : MonoBehaviour
{
    public GameMode gameMode; // set in hierarchy
    public Button button; // reference on prefab
    public TextMeshProUGUI gameNameText; // reference on prefab

    private void Start()
    {
        ShowName();
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so enabling the object again never adds a second
        // listener.
        button.onClick.AddListener(ButtonAction);
    }

    private void OnDisable()
    {
        button.onClick.RemoveListener(ButtonAction);
    }

    private void ButtonAction()
    {
        // The flag lives on the shared GameModeView, so after one button is pressed every button
        // ignores clicks until GameModeView's Awake resets it.
        if (GameModeView.Instance.isModeButtonPressed)
            return;

        GameModeView.Instance.isModeButtonPressed = true;
        GameEvents.OnModeChangeStart();
        SoundManager.PlayButtonSound();
        GameModeView.Instance.ShowModeSelected();
        GameModeManager.SaveGameMode(gameMode);
        Navigation.LoadScene(Navigation.GetCorrespondingScene(gameMode), 0f);
    }

    private void ShowName()
    {
        gameNameText.text = GameModeManager.GetGameModeNameForView(gameMode, true);
    }
}
