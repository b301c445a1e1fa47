/*
 * Plays background music, a suspense layer and one-shot effects through the audio sources assigned
 * in the Inspector, and saves the on/off choices and the chosen track in PlayerPrefs. Awake reads
 * the saved flags into the static isFxOn and isMusicOn. Start then calls CheckBackgroundMusic to
 * start or stop music to match. The static methods reach the scene object through Instance, so
 * they depend on Awake having run first. The toggles flip a flag, save it and raise a GameEvents
 * event, while the suspense handlers run through GameEvents subscriptions made in OnEnable.
 */
using DG.Tweening;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /*
     * This script plays music and fx and keeps track on them by saving to the device.
     * You can also control both of them  globally with Buttons Controller's scripts and UI Buttons
     * You can use this script to play the sound details like balloon click(pop) and button clicks. 
     */

    // Access the script from other scripts with SoundManager.Instance
    public static SoundManager Instance;

    #region BACKGROUND TRACK
    /// <summary>
    /// The int stored under the last-selected track key is a cast of this enum, and values 0 to 3
    /// map to track_background_0 to track_background_3.
    /// </summary>
    public enum BACKGROUND_TRACK
    {
        TRACK_0,
        TRACK_1,
        TRACK_2,
        TRACK_3
    }

    public static BACKGROUND_TRACK LAST_SELECTED_BACKGROUND_TRACK
    {
        // With no saved key GetInt returns 0, so this yields TRACK_0 until a track has been
        // chosen.
        get { return (BACKGROUND_TRACK)PlayerPrefs.GetInt(KEY_LAST_SELECTED_BACKGROUND_TRACK); }
    }
    #endregion


    #region FLAGS
    [Header("Flags")]
    public static bool isFxOn;
    public static bool isMusicOn;
    #endregion

    #region SPRITES
    [Header("Sprites")]
    public Sprite fxOnSprite;
    public Sprite fxOffSprite;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;
    #endregion

    #region COLORS
    [Header("Colors")]
    public Color fxActiveColor;
    public Color fxDeactiveColor;
    public Color musicActiveColor;
    public Color musicDeactiveColor;
    #endregion


    // BG
    #region BACKGROUND_MUSIC
    [Header("Background Tracks")]
    public AudioClip track_background_0;
    public AudioClip track_background_1;
    public AudioClip track_background_2;
    public AudioClip track_background_3;
    #endregion


    // Main FX Clips
    #region COMMON_CLIPS
    [Header("Common Clips")]
    [SerializeField]
    private AudioClip sound_Button;
    public AudioClip sound_Celebration,
                     sound_CurrencyGet,
                     sound_NotEnoughCurrency,
                     sound_suspense,
                     sound_HighScore,
                     sound_gameOver,
                     sound_Medal,
                     sound_MedalFailed,
                     sound_ConditionCharacter,
                     sound_tap,
                     sound_hit,
                     sound_complete_challenge,
                     sound_point_collect,
                     sound_star_collect,
                     sound_revival_timer,
                     sound_power;
    #endregion

    #region GAME_CLIPS
    [Header("Game Clips")]
    public AudioClip sound_basketball_success,
                     sound_basketball_hit,
                     sound_lvb_lineHit, 
                     sound_dipdop_spring_Release,
                     sound_rocket_launch,
                     sound_warning;
    #endregion

    #region FORTUNE_WHEEL_CLIPS
    [Header("Fortune Wheel")]
    public AudioClip sound_spin_result,
                     sound_spin_stop, 
                     sound_spin_tick;
    #endregion


    /////////////////////////////////// Audio Source ///////////////////////////////////

    #region AUDIO_SOURCES
    [Header("Audio Source")]
    public AudioSource musicSource;
    public AudioSource fxSource;
    public AudioSource suspenseMusicSource;
    public AudioSource springSquueezeSource; 
    #endregion

    #region PREF_KEY
    // save keys
    private const string KEY_FX = "key_fx";
    private const string KEY_MUSIC = "key_music";
    private const string KEY_LAST_SELECTED_BACKGROUND_TRACK = "key_last_selected_background_music";
    #endregion

    #region OPTION_STATE 
    // states
    private const int FX_ON_STATE = 0;
    private const int FX_OFF_STATE = 1;
    private const int MUSIC_ON_STATE = 0;
    private const int MUSIC_OFF_STATE = 1;
    #endregion


    /////////////////////////////////// UNITY FUNCTIONS ///////////////////////////////////

    #region ON_ENABLE
    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled manager no longer reacts to
        // suspense events.
        GameEvents.PlaySuspenseSound += OnPlaySuspenseSound;
        GameEvents.StopSuspenseSound += OnStopSuspenseSound;
    }
    #endregion

    #region ON_DISABLE
    private void OnDisable()
    {
        GameEvents.PlaySuspenseSound -= OnPlaySuspenseSound;
        GameEvents.StopSuspenseSound -= OnStopSuspenseSound;
    }
    #endregion

    #region AWAKE
    private void Awake()
    {
        // Only the first instance becomes Instance. A later one still runs this Awake, but the
        // static methods keep using the first.
        if (Instance == null)
        {
            Instance = this;
        }

        // The on states are 0, so a key that was never saved, which GetInt reads as 0, counts as
        // on. A fresh install therefore starts with music and effects enabled.
        isFxOn = PlayerPrefs.GetInt(KEY_FX) == FX_ON_STATE;
        isMusicOn = PlayerPrefs.GetInt(KEY_MUSIC) == MUSIC_ON_STATE;
    }
    #endregion

    #region START
    private void Start()
    {
        // Toggle background music
        CheckBackgroundMusic();
    }
    #endregion

    #region CHECK_BACKGROUND_MUSIC_VOLUME
    private static void CheckBackgroundMusic()
    {
        if (isMusicOn == true)
        {
            // Any saved value other than 0, 1 or 2 falls to the default and picks track 3, so a
            // stored 5 plays track_background_3. PlayBackgroundTrack maps unknown enum values to
            // track 0 instead.
            int backgroundTrack = PlayerPrefs.GetInt(KEY_LAST_SELECTED_BACKGROUND_TRACK);

            switch (backgroundTrack)
            {
                case 0:
                    Instance.musicSource.clip = Instance.track_background_0;
                    break;
                case 1:
                    Instance.musicSource.clip = Instance.track_background_1;
                    break;
                case 2:
                    Instance.musicSource.clip = Instance.track_background_2;
                    break;
                default:
                    Instance.musicSource.clip = Instance.track_background_3;
                    break;
            }

            // Stopping before Play restarts the clip from its beginning even when the same clip
            // was already playing.
            Instance.musicSource.Stop();
            Instance.musicSource.Play();
        }
        else
        {
            // Turning music off also silences the suspense layer, because OnStopSuspenseSound does
            // nothing while music is off.
            Instance.musicSource.Stop();
            Instance.suspenseMusicSource.Stop();
        }
    }
    #endregion

    #region TOGGLE_FX
    /// <summary>
    /// The new state is saved before GameEvents.OnFXToggled fires, so listeners that read isFxOn
    /// see the updated value.
    /// </summary>
    public static void ToggleFX()
    {
        if (isFxOn == true)
        {
            // deactive it and save
            isFxOn = false;
            PlayerPrefs.SetInt(KEY_FX, FX_OFF_STATE);
        }
        else
        {
            isFxOn = true;
            PlayerPrefs.SetInt(KEY_FX, FX_ON_STATE);
        }

        // call the event
        GameEvents.OnFXToggled.Invoke();
    }
    #endregion

    #region TOGGLE_MUSIC
    /// <summary>
    /// Both branches set and save the new flag before calling CheckBackgroundMusic, which reads
    /// isMusicOn to decide whether to restart the saved track or stop both music sources.
    /// OnMusicToggled is raised last.
    /// </summary>
    public static void ToggleMusic()
    {
        if (isMusicOn == true)
        {
            // deactive it and save
            isMusicOn = false;
            PlayerPrefs.SetInt(KEY_MUSIC, MUSIC_OFF_STATE);

            // toggle music
            CheckBackgroundMusic();
        }
        else
        {
            isMusicOn = true;
            PlayerPrefs.SetInt(KEY_MUSIC, MUSIC_ON_STATE);

            // toggle music
            CheckBackgroundMusic();
        }

        // call the event
        GameEvents.OnMusicToggled.Invoke();
    }
    #endregion

    #region PLAY_SOUND
    public static void PlaySound(AudioClip clip)
    {
        if (isFxOn == true && clip != null)
        {
            // PlayOneShot lets several effects overlap on fxSource without replacing its clip. The
            // call is skipped when effects are off or clip is null.
            Instance.fxSource.PlayOneShot(clip);
        }
    }
    #endregion

    #region PLAY_SOUND
    /// <summary>
    /// Plays a source owned by the caller directly rather than through fxSource. Nothing happens
    /// while effects are off.
    /// </summary>
    public static void PlaySound(AudioSource audioSource)
    {
        if (isFxOn == true && audioSource != null)
        {
            audioSource.Play();
        }
    }
    #endregion

    #region STOP_SOUND
    public static void StopSound(AudioSource audioSource)
    {
        if (isFxOn == true && audioSource != null)
        {
            audioSource.Stop();
        }
    }
    #endregion

    #region PLAY_BUTTON_SOUND
    public static void PlayButtonSound()
    {
        // sound_Button is private and serialized, so other scripts can play it only through this
        // method.
        if (isFxOn == true && Instance.sound_Button != null)
        {
            Instance.fxSource.PlayOneShot(Instance.sound_Button);
        }
    }
    #endregion

    #region PLAY_BACKGROUND_TRACK
    public static void PlayBackgroundTrack(BACKGROUND_TRACK backgroundTrack)
    {
        // The choice is saved and the event raised right away rather than after the fade, and also
        // when music is off. CheckBackgroundMusic then plays this track when music is next turned
        // on.
        AudioClip track;
        switch (backgroundTrack)
        {
            case BACKGROUND_TRACK.TRACK_0:
                track = SoundManager.Instance.track_background_0;
                break;
            case BACKGROUND_TRACK.TRACK_1:
                track = SoundManager.Instance.track_background_1;
                break;
            case BACKGROUND_TRACK.TRACK_2:
                track = SoundManager.Instance.track_background_2;
                break;
            case BACKGROUND_TRACK.TRACK_3:
                track = SoundManager.Instance.track_background_3;
                break;
            default:
                track = SoundManager.Instance.track_background_0;
                break;
        }

        if (isMusicOn == true)
        {
            // Fades musicSource out over 0.25 seconds, swaps in the captured track, restarts it
            // and fades back to full volume over another 0.25 seconds, so a switch takes about
            // half a second.
            Instance.musicSource.DOFade(0, 0.25f).OnComplete(() =>
            {
                Instance.musicSource.Stop();

                Instance.musicSource.clip = track;
                Instance.musicSource.Play();

                // fade music
                Instance.musicSource.DOFade(1, 0.25f);
            });
        }

        // save last selected background track
        PlayerPrefs.SetInt(KEY_LAST_SELECTED_BACKGROUND_TRACK, (int)backgroundTrack);

        // fire event
        GameEvents.OnBackgroundTrackChanged.Invoke(backgroundTrack);
    }
    #endregion


    #region ON_PLAY_SUSPENSE_SOUND
    private void OnPlaySuspenseSound()
    {
        if (isMusicOn == true)
        {
            // Ducks the main music to 0.15 while the suspense clip starts at volume 0 and rises to
            // 0.85, both over 0.5 seconds. Each call restarts the suspense clip from its
            // beginning.
            musicSource.DOFade(0.15f, 0.5f);

            suspenseMusicSource.Stop();
            suspenseMusicSource.clip = sound_suspense;
            suspenseMusicSource.volume = 0;
            suspenseMusicSource.Play();

            suspenseMusicSource.DOFade(0.85f, 0.5f);
        }
    }
    #endregion

    #region ON_STOP_SUSPENSE_SOUND
    private void OnStopSuspenseSound()
    {
        if (isMusicOn == true)
        {
            // Brings the main music back to full volume and fades the suspense layer to 0 before
            // stopping it, so it does not cut off abruptly.
            musicSource.DOFade(1f, 0.5f);

            suspenseMusicSource.DOFade(0f, 0.5f)
                               .OnComplete(() =>
                               {
                                   suspenseMusicSource.Stop();
                               });
        }
    }
    #endregion
}
