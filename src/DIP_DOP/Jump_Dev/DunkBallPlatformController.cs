/*
 * Runs the side-to-side board. It keeps up to maxBall pickups alive at free spawn points, replaces
 * the wall platform the player turns toward, and sets the colors and deduction numbers on each
 * platform's bar obstacles. A rocket pickup uses pool prefab index 2, a star uses index 1 while
 * currentStar is below maxStar, and the first prefab is used otherwise. The component found on the
 * spawned object decides which counter rises, and those counters cap further spawns.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class DUnkBallPlatformController : MonoBehaviour
{
    public static DUnkBallPlatformController Instance;

    public ObjectPooler platformPool;

    public ObjectPooler ballPool;

    public ObjectPooler particlePool;

    public DunkBallPlatformView leftPlatformView;

    public DunkBallPlatformView rightPlatformView;

    public Color[] borderColors;

    public SpriteRenderer[] borderSprites;

    public int maxBall = 3;

    public int currentBall;

    public int maxStar = 2;

    public int currentStar;

    public int currentRocketMode;

    public Transform[] ballPositions;

    /// <summary>
    /// Holds the spawn points not currently taken. A point is removed when a pickup spawns on it,
    /// and nothing in this class adds it back.
    /// </summary>
    public List<Transform> activeBallList = new List<Transform>();

    /// <summary>
    /// A scratch list reused by SetColorsAndNumbers. It is cleared on every call, so it only ever
    /// holds the bars of the platform being set.
    /// </summary>
    List<DunkBallBarObstacle> barObstacleList = new List<DunkBallBarObstacle>();

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void Start()
    {
        // One random color is picked once and tweened onto every border sprite over 0.2 seconds.
        Color borderColor = borderColors[Random.Range(0, borderColors.Length)];
        for (int i = 0; i < borderSprites.Length; i++)
        {
            borderSprites[i].DOColor(borderColor, 0.2f);
        }

        for (int i = 0; i < ballPositions.Length; i++)
        {
            activeBallList.Add(ballPositions[i]);
        }

        SetColorsAndNumbers(leftPlatformView);
        SetColorsAndNumbers(rightPlatformView);
    }


    private void Update()
    {
        // At most one pickup spawns per frame until currentBall reaches maxBall, and hard levels
        // spawn none here.
        if (currentBall < maxBall && GlobalData.isInGamePlay)
        {
            if (LevelManager.IsInHardLevel)
                return;

            GameObject ball;
            if (isToShowRocketMode())
            {
                ball = ballPool.Pool(ballPool.prefabs[2]);
            }
            else
            {
                if (currentStar >= maxStar)
                {
                    ball = ballPool.PoolFirstPrefab();
                }
                else
                {
                    ball = ballPool.Pool(ballPool.prefabs[1]);
                }
            }

            // activeBallList must not be empty at this point, or the lookup throws. Removing the
            // point below keeps two pickups from sharing it.
            Transform ballPosition = activeBallList[Random.Range(0, activeBallList.Count)];
            ball.transform.position = ballPosition.position;
            if (ball.GetComponent<DunkBallBallView>() != null)
            {
                ball.GetComponent<DunkBallBallView>().ballPosition = ballPosition;
            }
            else if (ball.GetComponent<DunkBallRocketModeView>() != null)
            {
                ball.GetComponent<DunkBallRocketModeView>().ballPosition = ballPosition;
                currentRocketMode++;
            }
            else
            {
                // Any spawned object that has neither a ball view nor a rocket view is treated as
                // a star.
                currentStar++;
                ball.GetComponent<DunkBallStar>().ballPosition = ballPosition;
            }

            activeBallList.Remove(ballPosition);
            ball.SetActive(true);
            currentBall++;
        }
    }

    /// <summary>
    /// A positive side replaces the right platform at x 3.05, and any other value replaces the left
    /// one at x -2.5. Each call also counts as one wall hit. Outside rocket mode it advances the
    /// interval toward the next pickup; inside rocket mode it counts hits and ends the mode at
    /// maxHitToDisableRocketMode.
    /// </summary>
    public void Active(float side)
    {
        GameObject platformInstance = GetPlatform();
        if (side > 0)
        {
            rightPlatformView = platformInstance.GetComponent<DunkBallPlatformView>();
            SetColorsAndNumbers(rightPlatformView);
            SetRocketMode(rightPlatformView);
            platformInstance.transform.position = new Vector3(3.05f, 0);
        }
        else
        {
            leftPlatformView = platformInstance.GetComponent<DunkBallPlatformView>();
            SetColorsAndNumbers(leftPlatformView);
            SetRocketMode(leftPlatformView);
            platformInstance.transform.position = new Vector3(-2.5f, 0);
        }

        if (!DunkBallPlayerController.Instance.isInRocketMode)
            DunkBallPlayerController.Instance.currentIntervalToGetRocketMode++;

        if (DunkBallPlayerController.Instance.isInRocketMode)
        {
            DunkBallPlayerController.Instance.currentHitInRocketMode++;
            if (DunkBallPlayerController.Instance.currentHitInRocketMode >= DunkBallPlayerController.Instance.maxHitToDisableRocketMode)
                DunkBallPlayerController.Instance.DisableRocketMode();
        }
        platformInstance.SetActive(true);
    }

    void SetRocketMode(DunkBallPlatformView platformView)
    {
        if (DunkBallPlayerController.Instance.isInRocketMode || LevelManager.IsInLevel)
            return;
    }

    bool isToShowRocketMode()
    {
        // The chance is about one in five, and only when the player is outside rocket mode and
        // outside levels with no rocket pickup counted. The interval must also exceed
        // intervalToGetRocketMode; with its initial value of 5, at least 6 platforms must have
        // passed since the counter was last reset.
        return Random.Range(0, 5) == 0 && DunkBallPlayerController.Instance.isInRocketMode == false && currentRocketMode <= 0 && LevelManager.IsInLevel == false && DunkBallPlayerController.Instance.currentIntervalToGetRocketMode > DunkBallPlayerController.Instance.intervalToGetRocketMode;
    }

    /// <summary>
    /// Every bar is activated and colored first. Then two or four random bars, picked without
    /// repeats, get a low deduction of 1 to 5, and every other bar gets currentNoOfSegments up to
    /// currentNoOfSegments + 2, with the lower bound raised to 1. Example: with 3 segments, six
    /// bars and four picked low, the other two each get 3, 4 or 5. With 0 segments the range
    /// becomes 1 to 2, and with -2 segments Range(1, 1) returns 1.
    /// </summary>
    void SetColorsAndNumbers(DunkBallPlatformView platformView)
    {
        int noOfBarObstacle = platformView.barObstacles.Length;
        barObstacleList.Clear();
        for (int i = 0; i < noOfBarObstacle; i++)
        {
            platformView.barObstacles[i].gameObject.SetActive(true);
            barObstacleList.Add(platformView.barObstacles[i]);

            // All renderers of one bar share one color, and each bar fetches its own.
            Color color = ColorManager.GetSequenceGamePlayElementColor();;
            for (int j = 0; j < platformView.barObstacles[i].spriteRenderers.Length; j++)
            {
                platformView.barObstacles[i].spriteRenderers[j].color = color;
            }
        }


        int noOfSegments = DunkBallPlayerController.Instance.currentNoOfSegments;

        int noOfLowerSegments = NoOfLowerSegments();
        for (int i = 0; i < noOfLowerSegments; i++)
        {
            // Picking stops once every bar has a low value, so a platform with fewer bars than
            // requested ends with all bars low.
            if (barObstacleList.Count > 0)
            {
                DunkBallBarObstacle barObstacle = barObstacleList[Random.Range(0, barObstacleList.Count)];
                int minValue = 1;
                int maxValue = 6;

                if (minValue <= 0)
                {
                    minValue = 1;
                }

                barObstacle.noOfSegmentsToDeduct = Random.Range(minValue, maxValue);

                barObstacle.noOfDeductedSegments[0].text = barObstacle.noOfSegmentsToDeduct.ToString();

                barObstacle.noOfDeductedSegments[1].text = barObstacle.noOfSegmentsToDeduct.ToString();

                barObstacleList.Remove(barObstacle);
            }
        }

        for (int i = 0; i < barObstacleList.Count; i++)
        {
            DunkBallBarObstacle barObstacle = barObstacleList[i];
            int minValue = noOfSegments;
            int maxValue = noOfSegments + 3;

            if (minValue <= 0)
            {
                minValue = 1;
            }

            barObstacle.noOfSegmentsToDeduct = Random.Range(minValue, maxValue);

            barObstacle.noOfDeductedSegments[0].text = barObstacle.noOfSegmentsToDeduct.ToString();

            barObstacle.noOfDeductedSegments[1].text = barObstacle.noOfSegmentsToDeduct.ToString();
        }
    }

    int NoOfLowerSegments()
    {
        if(Random.Range(0,3) == 0)
        {
            return 2;
        }
        else
        {
            return 4;
        }
    }

    GameObject GetPlatform()
    {
        // Inside a level, once the score reaches the target, the last platform prefab is used.
        // Otherwise one is drawn from all but the last, since the upper bound is exclusive. With
        // four prefabs, indices 0 to 2 are drawn at random and index 3 is held back.
        if (LevelManager.IsInLevel && DunkBallLevelController.Instance.currentProperty.score <= ScoreManager.Score)
        {
            return platformPool.Pool(platformPool.prefabs[platformPool.prefabs.Length - 1]);
        }
        else 
        {
            return platformPool.Pool(platformPool.prefabs[Random.Range(0, platformPool.prefabs.Length - 1)]);
        }
    }
}
