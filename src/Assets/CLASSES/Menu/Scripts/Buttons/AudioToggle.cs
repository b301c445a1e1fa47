/*
 * Shows the sound-effects and music on/off state on two UI images, reading the flags from
 * SoundManager's statics and the sprites and colours from its instance. It listens to GameEvents
 * while enabled and also refreshes once in Start, so the images match the state before any toggle
 * event arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioToggle : MonoBehaviour
{
    public Image fxImage;
    public Image musicImage;

    void OnEnable ()
    {
        GameEvents.OnFXToggled += OnFXToggled;
        GameEvents.OnMusicToggled += OnMusicToggled;
    }

    void OnDisable ()
    {
        GameEvents.OnFXToggled -= OnFXToggled;
        GameEvents.OnMusicToggled -= OnMusicToggled;
    }

    void Start ()
    {
        // A toggle event raised before this object subscribed is missed, so the current state is
        // read directly once here.
        OnFXToggled ();
        OnMusicToggled ();
    }
    
    void OnFXToggled ()
    {
        // Either image may be left unassigned, and then only its half of the update is skipped.
        if (fxImage == null) {
            return;
        }

        if (SoundManager.isFxOn) {
            fxImage.sprite = SoundManager.Instance.fxOnSprite;
            fxImage.color = SoundManager.Instance.fxActiveColor;
        } else {
            fxImage.sprite = SoundManager.Instance.fxOffSprite;
            fxImage.color = SoundManager.Instance.fxDeactiveColor;
        }
    }

    void OnMusicToggled ()
    {
        if (musicImage == null) {
            return;
        }

        if (SoundManager.isMusicOn) {
            musicImage.sprite = SoundManager.Instance.musicOnSprite;
            musicImage.color = SoundManager.Instance.musicActiveColor;
        } else {
            musicImage.sprite = SoundManager.Instance.musicOffSprite;
            musicImage.color = SoundManager.Instance.musicDeactiveColor;
        }
    }
}
