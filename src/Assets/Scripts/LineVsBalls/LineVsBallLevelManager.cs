/*
 * Builds a lookup of per-level settings (time, speed-up, default ball count, platform count) for
 * three difficulty tiers and adds extra player segments when a medium or hard level starts. Start
 * copies the arrays on LineVsBallLevelProperties into level components. It then adds each
 * component to allLevelComponent under the tier prefix plus a one-based level number, such as
 * "EASY_LEVEL1". The Get methods read only that dictionary, so they work only after Start has run
 * and only for an existing tier and number. OnLevelStart receives GameEvents.OnLevelStart only
 * while this component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Data holder for one level's settings, filled by value in the constructor.
/// </summary>
public class LineVsBallLevelComponent
{
    public int time;
    public float speedUp;
    public int defaultBall;
    public int totalPlatform;

    public LineVsBallLevelComponent(int _time, float _speedUp, int _defaultBall, int _totalPlatfrom)
    {
        time = _time;
        speedUp = _speedUp;
        defaultBall = _defaultBall;
        totalPlatform = _totalPlatfrom;
    }
}

public class LineVsBallLevelManager : MonoBehaviour
{
    /// <summary>
    /// Awake keeps the first assigned instance, and later instances leave it unchanged.
    /// </summary>
    public static LineVsBallLevelManager Instance;

    public Text timer;
    /// <summary>
    /// DecreseTimePerSec overwrites this with the current countdown value.
    /// </summary>
    public int levelTimeInSecond = 10;
    /// <summary>
    /// These are the loop bounds for the Set methods, and each must not exceed the 12 slots of its
    /// array or of the matching property arrays.
    /// </summary>
    public int totalEasyLevel = 12;
    public int totalMidLevel = 12;
    public int totalHardLevel = 12;

    /// <summary>
    /// If a total is below 12, the unused slots stay null but are still added to the dictionary by
    /// the matching Add method.
    /// </summary>
    private LineVsBallLevelComponent[] easyLevel = new LineVsBallLevelComponent[12];
    private LineVsBallLevelComponent[] mediumLevel = new LineVsBallLevelComponent[12];
    private LineVsBallLevelComponent[] hardLevel = new LineVsBallLevelComponent[12];
    public Dictionary<string, LineVsBallLevelComponent> allLevelComponent = new Dictionary<string, LineVsBallLevelComponent>();

    /// <summary>
    /// These prefixes are part of every dictionary key, and other classes pass them back into the
    /// Get methods.
    /// </summary>
    public string EASY_LEVEL = "EASY_LEVEL";
    public string MEDIUM_LEVEL = "MEDIUM_LEVEL";
    public string HARD_LEVEL = "HARD_LEVEL";

    private void Awake()
    {
        Instance = Instance == null ? this : Instance;
    }

    private void OnEnable()
    {
        GameEvents.OnLevelStart += OnLevelStart;
    }
    
    private void OnDisable()
    {
        GameEvents.OnLevelStart -= OnLevelStart;
    }
    

    /// <summary>
    /// Hides the score panel, then tops up the player's segments in medium and hard levels.
    /// </summary>
    void OnLevelStart(LevelInfo levelinfo)
    {

        InternalViewManager.Instance.gamePlayView.gameScoreInfoRect.gameObject.SetActive(false);


        if (LevelManager.IsInMediumLevel)
        {
            int levelDefaultBall = GetLevelDefaultBall(MEDIUM_LEVEL, LevelManager.CurrentLevelNumber);
            // For example, a default of 8 gives 5 calls to Add, and a default of 3 or less gives
            // none.
            levelDefaultBall = levelDefaultBall - 3;
            for (int i = 1; i <= levelDefaultBall; i++)
            {
                LineVsBlocksPlayerController.instance.Add();
            }

        }

        if (LevelManager.IsInHardLevel)
        {
            int levelDefaultBall = GetLevelDefaultBall(HARD_LEVEL, LevelManager.CurrentLevelNumber);
            levelDefaultBall = levelDefaultBall - 3;
            for (int i = 1; i <= levelDefaultBall; i++)
            {
                LineVsBlocksPlayerController.instance.Add();
            }
        }
    }

   

    /// <summary>
    /// Counts the timer text down by one and stops at zero; int.Parse throws if the text is not a
    /// whole number.
    /// </summary>
    void DecreseTimePerSec()
    {
        int t = int.Parse(timer.text);
        if (t != 0)
        {
            --t;
            timer.text = t.ToString();
            levelTimeInSecond = t;

        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Each Set must run before its Add, because Add reads the filled arrays; running in Start
        // means the properties singleton has already been assigned in Awake.
        SetEasyLevelComponent();
        AddEasyToAllLevelComponent();

        SetMediumLevelComponent();
        AddMediumToAllLevelComponent();

        SetHardLevelComponent();
        AddHardToAllLevelComponent();
    }

    // Update is called once per frame
    void Update()
    {

        if (LevelManager.IsInMediumLevel)
        {
        }
    }

    //Get Time
    public int GetLevelTime(string levelType, int levelNo)
    {
        // A missing key, such as a level number of 0 or 13, throws KeyNotFoundException.
        return allLevelComponent[levelType + levelNo].time;
    }

    public int GetLevelDefaultBall(string levelType, int levelNo)
    {
        return allLevelComponent[levelType + levelNo].defaultBall;
    }
    public float GetLevelSpeedUp(string levelType, int levelNo)
    {
        return allLevelComponent[levelType + levelNo].speedUp;
    }

    public int GetLevelTotalPlatform(string levelType, int levelNo)
    {
        return allLevelComponent[levelType + levelNo].totalPlatform;
    }


    ///Easy Level
    public void SetEasyLevelComponent()
    {
        for (int i = 0; i < totalEasyLevel; i++)
        {
            easyLevel[i] = new LineVsBallLevelComponent(LineVsBallLevelProperties.Instance.EasyTime[i],
                LineVsBallLevelProperties.Instance.EasySpeedUp[i],
                LineVsBallLevelProperties.Instance.EasyDefaultball[i],
                LineVsBallLevelProperties.Instance.EasyPlatform[i]);
        }
    }

    void AddEasyToAllLevelComponent()
    {
        // Numbering starts at 1, so easyLevel[0] is stored as EASY_LEVEL1; Dictionary.Add throws
        // if a key is already present, so this can run only once per instance.
        int i = 1;
        foreach (LineVsBallLevelComponent components in easyLevel)
        {
            allLevelComponent.Add(EASY_LEVEL + i, components);
            ++i;
        }
    }

    ///Medium Level

    public void SetMediumLevelComponent()
    {
        for (int i = 0; i < totalMidLevel; i++)
        {
            mediumLevel[i] = new LineVsBallLevelComponent(LineVsBallLevelProperties.Instance.MidTime[i],
                LineVsBallLevelProperties.Instance.MidSpeedUp[i],
                LineVsBallLevelProperties.Instance.MidDefaultball[i],
                LineVsBallLevelProperties.Instance.MidPlatform[i]);
        }
    }

    void AddMediumToAllLevelComponent()
    {
        // The same one-based keying is used here, so mediumLevel[0] becomes MEDIUM_LEVEL1.
        int i = 1;
        foreach (LineVsBallLevelComponent components in mediumLevel)
        {
            allLevelComponent.Add(MEDIUM_LEVEL + i, components);
            ++i;
        }
    }


    ///Hard Level

    public void SetHardLevelComponent()
    {
        for (int i = 0; i < totalHardLevel; i++)
        {
            hardLevel[i] = new LineVsBallLevelComponent(LineVsBallLevelProperties.Instance.HardTime[i],
                LineVsBallLevelProperties.Instance.HardSpeedUp[i],
                LineVsBallLevelProperties.Instance.HardDefaultball[i],
                LineVsBallLevelProperties.Instance.HardPlatform[i]);
        }
    }

    void AddHardToAllLevelComponent()
    {
        // The same one-based keying is used here, so hardLevel[0] becomes HARD_LEVEL1.
        int i = 1;
        foreach (LineVsBallLevelComponent components in hardLevel)
        {
            allLevelComponent.Add(HARD_LEVEL + i, components);
            ++i;
        }
    }
}
