/*
 * Spawns a level's platforms end to end along x from object pools, and keeps no more than
 * minNumberToSpawn of them active at once. On level start, SetLevel reads the platform count and a
 * digit sequence for the current difficulty. Update then calls Active whenever fewer platforms
 * than the limit are out. Active picks a prefab from that sequence, and ProcessPlatform colours
 * it, numbers its bar obstacles, places it at lastXPosition and moves that position forward.
 * Remove frees a slot for the next spawn. In level play the finish platform is placed once after
 * the last platform; infinite play spawns random pooled platforms with no end.
 */
using System.Collections.Generic;
using UnityEngine;

public class DipDopPlatformController : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance to wake; any later instance leaves it unchanged.
    /// </summary>
    public static DipDopPlatformController Instance;

    public ObjectPooler normalPlatformPooler;
    public ObjectPooler normalPlatformPooler_spike;
    public ObjectPooler springPlatformPooler;
    public ObjectPooler stairPlatformPooler;
    public ObjectPooler perfectLandingPlatformPooler;
    public GameObject finishPlatform;
    public GameObject restPlatformSpringLevel;
    public GameObject restPlatformStairLevel;

    public ObjectPooler particlePooler;

    /// <summary>
    /// This is the next spawn position. Each placed platform moves its x forward by the platform's
    /// own size, so platforms sit edge to edge.
    /// </summary>
    public Vector3 lastXPosition;
    public int minNumberToSpawn = 3;
    /// <summary>
    /// Counts the platforms that are out now. ProcessPlatform adds one and Remove takes one away.
    /// </summary>
    public int currentNumberToSpawn;
    public Color disableColor;

    public bool isToStopDeactivationOfPlatform;

    private int totalNoOfPlatform;
    /// <summary>
    /// This counts platforms spawned in level play and is also the index into platformSerial. Once
    /// it reaches totalNoOfPlatform, the finish platform replaces further spawns.
    /// </summary>
    private int platformSpawnCounter;
    private List<DipDopBarObstacle> barObstacleList = new List<DipDopBarObstacle>();

    /// <summary>
    /// Holds one-based prefab indices, one digit per platform, in spawn order.
    /// </summary>
    public int[] platformSerial;
    private bool isFinishPlatformSet;

    public int currentRocketMode;

    private bool isRemovedTopRightSpikeOfFirstStair;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // These stay hidden until they are positioned.
        finishPlatform.SetActive(false);
        restPlatformSpringLevel.SetActive(false);
        restPlatformStairLevel.SetActive(false);
    }

    private void OnEnable()
    {
        GameEvents.OnLevelStart += SetLevel;
    }

    private void OnDisable()
    {
        GameEvents.OnLevelStart -= SetLevel;
    }

    private void SetLevel(LevelInfo levelInfo)
    {
        // levelNumber is one-based, so level 1 reads element 0.
        int currentIndex = levelInfo.levelNumber - 1;
        if (LevelManager.IsInEasyLevel)
        {
            totalNoOfPlatform = DipDopLevelManager.Instance.easyLevels[currentIndex].numberOfPlatform;
            platformSerial = GetIntArray(DipDopLevelManager.Instance.easyLevels[currentIndex].platformSerial);
        }
        else if (LevelManager.IsInMediumLevel)
        {
            // Medium levels keep only two platforms ahead. This class never restores the value for
            // other modes.
            minNumberToSpawn = 2;
            totalNoOfPlatform = DipDopLevelManager.Instance.mediumLevels[currentIndex].numberOfPlatform;
            platformSerial = GetIntArray(DipDopLevelManager.Instance.mediumLevels[currentIndex].platformSerial);
        }
        else if (LevelManager.IsInHardLevel)
        {
            totalNoOfPlatform = DipDopLevelManager.Instance.hardLevels[currentIndex].numberOfPlatform;
            platformSerial = GetIntArray(DipDopLevelManager.Instance.hardLevels[currentIndex].platformSerial);
        }
    }

    private void SetFinishPlatform()
    {
        finishPlatform.transform.position = lastXPosition;
        var platformView = finishPlatform.GetComponent<DipDopPlatformView>();
        lastXPosition.x += platformView.size;
        finishPlatform.SetActive(true);
    }

    private void Update()
    {
        if (!GlobalData.isInGamePlay)
            return;

        if (LevelManager.IsInLevel)
        {
            if ((platformSpawnCounter < totalNoOfPlatform))
            {
                if (currentNumberToSpawn < minNumberToSpawn)
                {
                    Active();
                }
            }
            else
            {
                if (!isFinishPlatformSet)
                {
                    // The flag is set before placement, so the finish platform is positioned only
                    // once.
                    isFinishPlatformSet = true;
                    SetFinishPlatform();
                }
            }
        }

        // Infinite play ignores the level counter and only keeps the active count topped up.
        if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
            if (currentNumberToSpawn < minNumberToSpawn)
            {
                Active();
            }
    }

    private void Active()
    {
        GameObject sourceObject = null;
        if (LevelManager.IsInEasyLevel)
        {
            // Digits are one-based: digit 3 picks prefab index 2. platformSerial needs at least
            // totalNoOfPlatform digits.
            sourceObject = GetPlatformForSpringLevel(platformSerial[platformSpawnCounter] - 1);
        }
        else if (LevelManager.IsInMediumLevel)
        {
            sourceObject = GetPlatformForStairLevel(platformSerial[platformSpawnCounter] - 1);
        }
        else if (LevelManager.IsInHardLevel)
        {
            sourceObject = GetPlatformForPerfectLandingLevel(platformSerial[platformSpawnCounter] - 1);
        }
        else
        {
            sourceObject = GetPlatform();
        }

        ProcessPlatform(sourceObject);

        // While the player is not in rocket mode, each spawned platform adds one to the player's
        // rocket interval count.
        if (!DipDopPlayerController.instance.isInRocketMode)
            DipDopPlayerController.instance.currentIntervalToGetRocketMode++;
    }

    private void ProcessPlatform(GameObject platform)
    {
        var platformView = platform.GetComponent<DipDopPlatformView>();
        // Numbers are assigned before the platform is positioned and activated.
        SetColorsAndNumbers(platformView);

        platform.transform.position = lastXPosition;
        lastXPosition.x += platformView.size;
        platform.SetActive(true);

        // Only level play advances the counter, so infinite play never triggers the finish
        // platform.
        if (LevelManager.IsInLevel)
            platformSpawnCounter++;
        currentNumberToSpawn++;
    }

    public void Remove(GameObject platformObj)
    {
        platformObj.SetActive(false);
        currentNumberToSpawn--;
    }

    public void SetColorsAndNumbers(DipDopPlatformView platformView)
    {
        int noOfBarObstacles = platformView.barObstacles.Length;
        // barObstacleList holds the obstacles still waiting for a number. SetColors fills it,
        // SetLowerNumbers removes the ones it numbers, and SetUpperNumbers numbers whatever is
        // left.
        barObstacleList.Clear();

        SetColors(noOfBarObstacles, platformView.barObstacles);

        int currentNoOfSegments = DipDopPlayerController.instance.currentNoOfSegments;
        int noOfLowerSegments = 0;
        // The integer Range gives 0 or 1. With 7 obstacles, 0.8 truncates 5.6 to 5 and 0.9
        // truncates 6.3 to 6 low-numbered obstacles.
        int randomValueForNoOfLowerSegments = Random.Range(0, 2);
        if (randomValueForNoOfLowerSegments == 0)
        {
            noOfLowerSegments = (int)(platformView.barObstacles.Length * 0.8f);
        }
        else
        {
            noOfLowerSegments = (int)(platformView.barObstacles.Length * 0.9f);
        }

        SetLowerNumbers(noOfLowerSegments, currentNoOfSegments);
        SetUpperNumbers(currentNoOfSegments);

        // On spike platforms every Lower obstacle is renumbered. Integer Range excludes max, so
        // with 6 segments the result is 1 to 4.
        if (platformView.platformType == DipDopPlatformType.Spike)
        {
            for (int i = 0, amt = platformView.barObstacles.Length; i < amt; i++)
            {
                if (platformView.barObstacles[i].barObstacleType == DipDopBarObstacleType.Lower)
                {

                    int min = 1;
                    int max = currentNoOfSegments - 1;

                    if (min <= 0)
                        min = 1;

                    platformView.barObstacles[i].noOfSegmentsToDeduct = Random.Range(min, max);
                    platformView.barObstacles[i].noOfDeductedSegments.text = platformView.barObstacles[i].noOfSegmentsToDeduct.ToString();
                }
            }
        }
    }

    private void SetColors(int totalBarObstacles, DipDopBarObstacle[] barObstacles)
    {
        for (int i = 0; i < totalBarObstacles; i++)
        {
            barObstacles[i].gameObject.SetActive(true);
            barObstacleList.Add(barObstacles[i]);
            // Each obstacle takes the next colour in the sequence, and all three of its renderers
            // share it.
            var col = ColorManager.GetSequenceGamePlayElementColor();
            barObstacles[i].spriteRenderers[0].color = col;
            barObstacles[i].spriteRenderers[1].color = col;
            barObstacles[i].spriteRenderers[2].color = col;
        }
    }

    private void SetLowerNumbers(int noOfLowerSegments, int currentNoOfSegments)
    {
        for (int i = 0; i < noOfLowerSegments; i++)
        {
            if (barObstacleList.Count > 0)
            {
                // A random remaining obstacle is picked and then removed, so no obstacle is
                // numbered twice. With 10 segments, max is 5 and the result is 1 to 4. Below 2
                // segments, max is clamped to 1 and Range(1, 1) returns 1.
                var barObstacle = barObstacleList[Random.Range(0, barObstacleList.Count)];
                int min = 1;
                int max = currentNoOfSegments / 2;

                if (max <= 0)
                    max = 1;

                barObstacle.noOfSegmentsToDeduct = Random.Range(min, max);
                barObstacle.noOfDeductedSegments.text = barObstacle.noOfSegmentsToDeduct.ToString();
                barObstacleList.Remove(barObstacle);
            }
        }
    }

    private void SetUpperNumbers(int currentNoOfSegments)
    {
        for (int i = 0; i < barObstacleList.Count; i++)
        {
            var barObstacle = barObstacleList[i];

            // These are numbers above the player's count: with 4 segments, min is 6 and max is 12,
            // so the result is 6 to 11.
            int min = (int)(currentNoOfSegments * 1.5f);
            int max = currentNoOfSegments * 3;

            if (min <= 0)
                min = 1;

            barObstacle.noOfSegmentsToDeduct = Random.Range(min, max);
            barObstacle.noOfDeductedSegments.text = barObstacle.noOfSegmentsToDeduct.ToString();
        }
    }

    private int NoOfLowerSegments()
    {
        int randomValue = Random.Range(0, 3);

        if (randomValue == 0)
            return 3;
        else
            return 5;
    }

    public GameObject GetPlatform()
    {
        // Hard levels always use perfect-landing platforms; other modes choose between the spike
        // and normal pools by coin flip.
        if (LevelManager.IsInHardLevel)
            return perfectLandingPlatformPooler.PoolRandomly();

        int randomValue = Random.Range(0, 2);

        if (randomValue == 0)
            return normalPlatformPooler_spike.PoolRandomly();
        else
            return normalPlatformPooler.PoolRandomly();
    }

    public GameObject GetPlatformForStairLevel(int platformNumber)
    {
        // Only the first stair platform this controller pulls gets DisableSpikes. The flag is
        // never cleared afterwards.
        if (isRemovedTopRightSpikeOfFirstStair)
        {
            return stairPlatformPooler.PoolPrefab(platformNumber);
        }
        else
        {
            isRemovedTopRightSpikeOfFirstStair = true;
            GameObject go = stairPlatformPooler.PoolPrefab(platformNumber);
            go.GetComponent<DipDopDisableSpike>().DisableSpikes();
            return go;
        }
    }

    public GameObject GetPlatformForSpringLevel(int platformNumber)
    {
        return springPlatformPooler.PoolPrefab(platformNumber);
    }

    public GameObject GetPlatformForPerfectLandingLevel(int platformNumber)
    {
        return perfectLandingPlatformPooler.PoolPrefab(platformNumber);
    }

    /// <summary>
    /// Splits a number into its decimal digits in order, so 1231 becomes [1, 2, 3, 1]. Zero or a
    /// negative number gives an empty array.
    /// </summary>
    private int[] GetIntArray(long num)
    {
        List<int> listOfInts = new List<int>();
        while (num > 0)
        {
            listOfInts.Add(System.Convert.ToInt32(num % 10));
            num /= 10;
        }
        listOfInts.Reverse();

        return listOfInts.ToArray();
    }
}
