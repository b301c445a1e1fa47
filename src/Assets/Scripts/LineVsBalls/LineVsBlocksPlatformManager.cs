/*
 * Spawns pooled platforms end to end upward during gameplay, assigns each platform's circle
 * obstacles a color and a random deduction number based on the player's segment count, and places
 * a finish line past the last platform. Update calls Active while fewer than minNumberToSpawn
 * platforms are active. Remove must be called for each platform that leaves so a new one can
 * spawn. lastYPosition is a shared cursor: each platform is placed there, and the cursor then
 * advances by the platform's size. Easy and hard levels stop once spawnCounter exceeds the level's
 * platform count, and medium levels stop once SetFinishLine has run.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class LineVsBlocksPlatformManager : MonoBehaviour
{
    public static LineVsBlocksPlatformManager Instance;

    public ObjectPooler platformPooler;
    public ObjectPooler particlePooler;

    /// <summary>
    /// The cursor starts at the zero vector, so the first platform sits at the origin.
    /// </summary>
    Vector3 lastYPosition;
    public int spawnCounter;

    /// <summary>
    /// This acts as a cap on active platforms: Active raises currentNumberToSpawn and Remove lowers
    /// it.
    /// </summary>
    int minNumberToSpawn = 4;
    int currentNumberToSpawn;

    public Transform finishLine;
    bool isFinishLineSet;

    List<LineVsBlocksCircleObstacle> circleObstacleList = new List<LineVsBlocksCircleObstacle>();

    private int totalPlatform;
    public int currentRocketMode;

    GameObject _platform;


    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void OnEnable()
    {
        // Both handlers run on each OnGamePlay event, and they read the level state from
        // LevelManager at that moment.
        GameEvents.OnGamePlay += SetTotalPlatform;
        GameEvents.OnGamePlay += DisableSegmentStatus;
    }
    private void OnDisable()
    {
        GameEvents.OnGamePlay -= SetTotalPlatform;
        GameEvents.OnGamePlay -= DisableSegmentStatus;
    }

    /// <summary>
    /// Medium levels are not handled, so totalPlatform keeps its previous value there, and Update
    /// does not use it for medium levels.
    /// </summary>
    void SetTotalPlatform()
    {
        if (LevelManager.IsInEasyLevel)
        {
            totalPlatform = LineVsBallLevelManager.Instance.GetLevelTotalPlatform(LineVsBallLevelManager.Instance.EASY_LEVEL,
                LevelManager.CurrentLevelNumber);
        }
        else if (LevelManager.IsInHardLevel)
        {
            totalPlatform = LineVsBallLevelManager.Instance.GetLevelTotalPlatform(LineVsBallLevelManager.Instance.HARD_LEVEL,
                LevelManager.CurrentLevelNumber);
        }
    }

    void DisableSegmentStatus()
    {
        if (LevelManager.IsInHardLevel)
        {
            // In hard levels the segment status display is hidden for the whole run.
            LineVsBlocksPlayerController.instance.segmentStatus.gameObject.SetActive(false);
        }
    }

    

    void Update()
    {
        if (!GlobalData.isInGamePlay)
        {
            return;
        }

        if (currentNumberToSpawn < minNumberToSpawn)
        {
            if (LevelManager.IsInEasyLevel || LevelManager.IsInHardLevel)
            {
                // With spawnCounter starting at 0 and totalPlatform 5, the check is spawnCounter >
                // 5, so six platforms spawn before the finish line is placed.
                if (IsAllPlatformSpawned())
                {
                    SetFinishLine();
                    // Returning here stops any further spawning once the platform count is
                    // reached.
                    return;
                }
            }
            if (LevelManager.IsInMediumLevel)
            {
                if (isFinishLineSet)
                    return;
            }


            Active();
        }
    }

    bool IsAllPlatformSpawned()
    {
        return spawnCounter > totalPlatform;
    }

    public void SetFinishLine()
    {
        if (LevelManager.IsInEasyLevel || LevelManager.IsInMediumLevel || LevelManager.IsInHardLevel)
        {
            // isFinishLineSet keeps the line from moving on later calls, and medium levels also
            // use it in Update to stop spawning.
            if (!isFinishLineSet)
            {
                isFinishLineSet = true;
                // The cursor has already moved past the last platform, so the line lands at its
                // far end.
                finishLine.position = lastYPosition;
                finishLine.gameObject.SetActive(true);
            }

        }
    }

    public void Active()
    {
        _platform = GetPlatform();
        LineVsBlocksPlatformView platformView = _platform.GetComponent<LineVsBlocksPlatformView>();

        // Colors and numbers are set before the platform is placed and activated.
        SetColorsAndNumbers(platformView);

        _platform.transform.position = lastYPosition;
        // For example, a platform of size 10 placed at y 0 moves the cursor to y 10.
        lastYPosition.y += platformView.size;

        _platform.SetActive(true);

        currentNumberToSpawn++;
        spawnCounter++;

        if (LevelManager.IsInHardLevel)
        {
            // Receives the counter after it has been incremented, so the first platform passes 1.
            LineVsBlocksColorSwitchManager.CheckToSetColorChangeObstacle(spawnCounter, platformView);
        }

        if (!LineVsBlocksPlayerController.instance.isInRocketMode)
        {
            // The rocket-mode interval grows by one per spawned platform while the player is not
            // in rocket mode.
            LineVsBlocksPlayerController.instance.currentIntervalToGetRocketMode++;
        }
    }

    public void Remove(GameObject platformObj)
    {
        platformObj.SetActive(false);
        currentNumberToSpawn--;
    }

    void SetColorsAndNumbers(LineVsBlocksPlatformView platformView)
    {
        // The low-number pass picks and removes obstacles from the list, so the high-number pass
        // numbers only those left. In hard levels both passes give way to the high pass, which
        // numbers every obstacle.
        AddCircleObstaclesToListAndAssignColors(platformView.circleObstacles);

        if (!LevelManager.IsInHardLevel)
        {
            SetLowNumberedObstacles();
        }

        if (!LevelManager.IsInHardLevel)
        {
            SetHighNumberedObstacles();
        }

        // A random red bar can appear only in medium and hard levels.
        if (!LevelManager.IsInEasyLevel)
        {
            SetRandomRedBar(platformView.barViews);
        }
    }

    void AddCircleObstaclesToListAndAssignColors(LineVsBlocksCircleObstacle[] circleObstacles)
    {
        int totalCircleObstacles = circleObstacles.Length;
        // Clearing first leaves only this platform's obstacles in the list, because pooled
        // platforms come back with the same obstacle objects.
        circleObstacleList.Clear();
        for (int i = 0; i < totalCircleObstacles; i++)
        {
            circleObstacles[i].gameObject.SetActive(true);
            circleObstacleList.Add(circleObstacles[i]);


            if (LevelManager.IsInHardLevel)
            {
                // Hard levels use the color-switch sequence, and other levels use the regular
                // gameplay color sequence.
                circleObstacles[i].colorIndex = ColorManager.colorIndexOfColorSwitch;
                circleObstacles[i].spriteRenderer.color = ColorManager.GetSequenceColorForColorSwitchMode();
            }
            else
            {
                circleObstacles[i].colorIndex = ColorManager.index;
                circleObstacles[i].spriteRenderer.color = ColorManager.GetSequenceGamePlayElementColor();
            }
        }
    }

    void SetLowNumberedObstacles()
    {
        int _playerSegments = LineVsBlocksPlayerController.instance.snake.currentNoOfSegments;
        int noOfLowerSegments = GetNoOfLowerSegments();
        // Each pick is removed from the list, so no obstacle is numbered twice, and picks stop
        // once the list is empty.
        for (int i = 0; i < noOfLowerSegments; i++)
        {
            if (circleObstacleList.Count > 0)
            {
                LineVsBlocksCircleObstacle circleObstacle = circleObstacleList[UnityEngine.Random.Range(0, circleObstacleList.Count)];

                int min = 1;
                // Random.Range with ints excludes max. Five segments give max 4 and a value from 1
                // to 3. With one or two segments max is clamped to 1, and Range(1,1) returns 1.
                int max = _playerSegments - 1;
                if (max < 1)
                {
                    max = 1;
                }
                if (LevelManager.IsInMediumLevel)
                {
                    // In medium levels, nine segments give max 3 and values 1 to 2, and under
                    // three segments max becomes 3.
                    max = _playerSegments / 3;
                    if (max <= 0)
                    {
                        max = 3;
                    }
                }
                circleObstacle.noOfSegmentsToDeduct = UnityEngine.Random.Range(min, max);
                circleObstacle.noOfDeductedSegments.text = circleObstacle.noOfSegmentsToDeduct.ToString();
                circleObstacle.isLowerNumberedObstacle = true;
                circleObstacleList.Remove(circleObstacle);
            }
        }
    }

    void SetHighNumberedObstacles()
    {
        int _playerSegments = LineVsBlocksPlayerController.instance.snake.currentNoOfSegments;

        int noOfHigherSegments = circleObstacleList.Count;
        for (int i = 0; i < noOfHigherSegments; i++)
        {
            LineVsBlocksCircleObstacle circleObstacle = circleObstacleList[i];

            // By default, five segments give Range(5,8), which yields 5 to 7.
            int min = _playerSegments;
            int max = _playerSegments + 3;


            if (min <= 0)
            {
                min = 1;
            }
            if (LevelManager.IsInMediumLevel)
            {
                // In medium levels, twelve segments give min 3 and max 4, which yields 3, and two
                // segments give min 1 and max 3, which yields 1 to 2.
                min = _playerSegments / 4;

                if (min <= 0)
                {
                    min = 1;
                }

                max = _playerSegments / 3;

                if (max <= 0)
                {
                    max = 3;
                }
            }

            if (LevelManager.IsInHardLevel)
            {
                // In hard levels, three segments give Range(6,12), which yields 6 to 11, and zero
                // segments fall back to Range(1,3).
                min = _playerSegments * 2;

                if (min <= 0)
                {
                    min = 1;
                }

                max = _playerSegments * 4;

                if (max <= 0)
                {
                    max = 3;
                }
            }
            circleObstacle.noOfSegmentsToDeduct = UnityEngine.Random.Range(min, max);
            circleObstacle.noOfDeductedSegments.text = circleObstacle.noOfSegmentsToDeduct.ToString();
            // The flag is reset because a pooled obstacle may have been a low-numbered one on an
            // earlier use.
            circleObstacle.isLowerNumberedObstacle = false;
        }
    }

    void SetRandomRedBar(LineVsBlocksBarView[] barViews)
    {
        // There is a one-in-four chance per platform of marking a single random bar.
        if (UnityEngine.Random.Range(0, 4) == 0)
        {
            barViews[UnityEngine.Random.Range(0, barViews.Length)].isRandomRedBar = true;
        }
    }

    int GetNoOfLowerSegments()
    {
        // Range(0,3) yields 0, 1 or 2, so one low obstacle has chance 1/3 and three have chance
        // 2/3.
        return UnityEngine.Random.Range(0, 3) == 0 ? 1 : 3;
    }

    public GameObject GetPlatform()
    {
        return platformPooler.PoolRandomly();
    }

    /// <summary>
    /// In medium levels this is true whenever spawnCounter is not negative. In other levels it is
    /// true only once at least one platform has spawned.
    /// </summary>
    public bool IsToEnableSegmentBalls()
    {
        if (LevelManager.IsInMediumLevel)
        {
            if (spawnCounter >= 0)
            {
                return true;
            }
        }
        else
        {
            if (spawnCounter >= 1)
            {
                return true;
            }
        }

        return false;
    }
}
