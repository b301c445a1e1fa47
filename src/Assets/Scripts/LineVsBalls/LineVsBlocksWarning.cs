/*
 * Keeps the first instance statically and shows or hides a warning object, with isShowingWarning
 * tracking its state. Showing it also plays the warning sound.
 */
using UnityEngine;

public class LineVsBlocksWarning : MonoBehaviour
{
    public static LineVsBlocksWarning Instance;

    public GameObject warning;

    public bool isShowingWarning;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // Every instance starts with its warning hidden.
        warning.SetActive(false);
    }

    public void ShowWarning()
    {
        isShowingWarning = true;
        warning.SetActive(true);
        SoundManager.PlaySound(SoundManager.Instance.sound_warning);
    }

    public void HideWarning()
    {
        isShowingWarning = false;
        warning.SetActive(false);
    }
}
