/*
 * Accumulates play time in static counters, so any script can read them without a reference to
 * this component. Every frame adds to the session counters, while the gameplay counters grow only
 * when GlobalData says gameplay is running and not over, paused or in a tutorial. The two all-time
 * totals are loaded from PlayerPrefs in Start and written back once per second. The
 * current-session counters start at zero each run and are not saved.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    public const int TIME_10_SECONDS = 10;
    public const int TIME_30_SECONDS = 30;
    public const int TIME_45_SECONDS = 45;
    public const int TIME_1_MINUTE = 60;
    public const int TIME_2_MINUTE = 120;
    public const int TIME_3_MINUTE = 180;
    public const int TIME_4_MINUTE = 240;
    public const int TIME_5_MINUTE = 300;
    public const int TIME_10_MINUTE = 600;
    public const int TIME_15_MINUTE = 900;
    public const int TIME_30_MINUTE = 1800;
    public const int TIME_60_MINUTE = 3600;


    private static float currentSessionTime = 0;
    private static float currentSessionTotalGamePlayTime = 0;
    private static float currentSessionLastGamePlayTime = 0;
    private static float totalSessionTime = 0;
    private static float totalGamePlayTime = 0;

    public static float CurrentSessionTime { get { return currentSessionTime; } }
    public static float CurrentSessionTotalGamePlayTime { get { return currentSessionTotalGamePlayTime; } }
    public static float CurrentSessionLastGamePlayTime { get { return currentSessionLastGamePlayTime; } }
    public static float TotalSessionTime { get { return totalSessionTime; } }
    public static float TotalGamePlayTime { get { return totalGamePlayTime; } }
    
    private const int INTERVAL_TO_SAVE_TIME = 1;
    
    private const string KEY_TOTAL_GAMEPLAY_TIME = "key_total_game_time";
    private const string KEY_TOTAL_SESSION_TIME = "key_total_session_time";

    private int _currentSessionTime;
    private int _currentSessionTotalGamePlayTime;
    private int _currentSessionLastGamePlayTime;
    private int _totalSessionTime;
    private int _totalGamePlayTime;
    
    private void FixedUpdate()
    {
        _currentSessionTime = (int)currentSessionTime;
        _currentSessionTotalGamePlayTime = (int)currentSessionTotalGamePlayTime;
        _currentSessionLastGamePlayTime = (int)currentSessionLastGamePlayTime;
        _totalSessionTime = (int)totalSessionTime;
        _totalGamePlayTime = (int)totalGamePlayTime;
    }

    void OnEnable ()
    {
        GameEvents.OnGamePlay += OnGamePlay;
    }

    void OnDisable ()
    {
        GameEvents.OnGamePlay -= OnGamePlay;
    }

    /// <summary>
    /// Starting a new round zeroes only the last-round counter; the session and all-time gameplay
    /// totals keep growing.
    /// </summary>
    void OnGamePlay ()
    {
        currentSessionLastGamePlayTime = 0;
    }
    
    void Start ()
    {
        // PlayerPrefs.GetFloat returns 0 for a missing key, so on a first launch both totals start
        // at zero.
        totalSessionTime = PlayerPrefs.GetFloat (KEY_TOTAL_SESSION_TIME);
        totalGamePlayTime = PlayerPrefs.GetFloat (KEY_TOTAL_GAMEPLAY_TIME);

        // The method is found by its name string, so renaming SaveTimes silently stops saving.
        // With a delay of 0 and an interval of 1, the first save happens straight away and then
        // one follows each second, so at most about one second of time goes unsaved on exit.
        InvokeRepeating ("SaveTimes", 0, INTERVAL_TO_SAVE_TIME);
    }
    
    void Update ()
    {
        currentSessionTime += Time.deltaTime;
        totalSessionTime += Time.deltaTime;

        if (!GlobalData.isInGamePlay || GlobalData.isInGameOver ||
            GlobalData.isInPause || GlobalData.isInTutorial) {
            return;
        }

        currentSessionLastGamePlayTime += Time.deltaTime;
        currentSessionTotalGamePlayTime += Time.deltaTime;
        totalGamePlayTime += Time.deltaTime;
    }
    
    private void SaveTimes ()
    {
        PlayerPrefs.SetFloat (KEY_TOTAL_GAMEPLAY_TIME , totalGamePlayTime);
        PlayerPrefs.SetFloat (KEY_TOTAL_SESSION_TIME , totalSessionTime);
    }
}
