/*
 * Sets up one platform of the climbing track each time it is enabled: its segment balls are turned
 * on or off as the platform manager asks, all its stars show one time in three, and during
 * gameplay it may show a rocket pickup. A counter on the platform manager lets a rocket pickup
 * show only while it is zero or below; OnEnable counts this platform in and OnDisable counts it
 * out. Every frame the platform asks the manager to remove it once its top edge has dropped below
 * the screen.
 */
using UnityEngine;

public class LineVsBlocksPlatformView : MonoBehaviour
{
    public float size;

    public LineVsBlocksCircleObstacle[] circleObstacles;

    public LineVsBlocksBarView[] barViews;

    public GameObject[] segmentBalls;

    public GameObject[] stars;

    int totalSegementBalls;

    int totalStars;

    public GameObject rocketMode;

    public bool isRocketObjectActive;

    Vector3 pos;

    /// <summary>
    /// This is screen y in pixels, and the bottom of the screen is 0, so the platform goes only
    /// once its top edge is 80 pixels below the screen.
    /// </summary>
    float deactivatePosition = -80;

    private void Awake()
    {
        totalSegementBalls = segmentBalls.Length;
        totalStars = stars.Length;
    }

    private void OnEnable()
    {
        if (LineVsBlocksPlatformManager.Instance.IsToEnableSegmentBalls())
        {
            ActivateSegementBalls();
        }
        else
        {
            DeactivateSegementBalls();
        }
        RandomlyActivateStars();

        if (GlobalData.isInGamePlay)
        {
            CheckToEnableRocketMode();
        }
    }

    private void OnDisable()
    {
        if (rocketMode != null && isRocketObjectActive)
        {
            // Only a platform that counted itself in gives its count back, so the counter stays
            // the number of rocket pickups shown.
            LineVsBlocksPlatformManager.Instance.currentRocketMode--;
            isRocketObjectActive = false;
        }
    }

    void CheckToEnableRocketMode()
    {
        if (rocketMode == null)
            return;

        if (IsToShowRocketMode())
        {
            LineVsBlocksPlatformManager.Instance.currentRocketMode++;
            rocketMode.SetActive(true);
            isRocketObjectActive = true;
        }
        else
        {
            rocketMode.SetActive(false);
            isRocketObjectActive = false;
        }
    }

    bool IsToShowRocketMode()
    {
        return LineVsBlocksPlayerController.instance.isInRocketMode == false && LevelManager.IsInLevel == false && LineVsBlocksPlatformManager.Instance.currentRocketMode <= 0 && LineVsBlocksPlayerController.instance.currentIntervalToGetRocketMode > LineVsBlocksPlayerController.instance.intervalToGetRocketMode;
    }

    void ActivateSegementBalls()
    {
        for (int i = 0; i < totalSegementBalls; i++)
        {
            segmentBalls[i].SetActive(true);
        }
    }

    void DeactivateSegementBalls()
    {
        for (int i = 0; i < totalSegementBalls; i++)
        {
            segmentBalls[i].SetActive(false);
        }
    }

    void RandomlyActivateStars()
    {
        // With ints, Range excludes 3, so 0 comes one time in three, and the stars all show
        // together or none do.
        if (Random.Range(0, 3) == 0)
        {
            for (int i = 0; i < totalStars; i++)
            {
                stars[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < totalStars; i++)
            {
                stars[i].SetActive(false);
            }
        }
    }

    private void Update()
    {
        //Top edge of the platform: the next one starts there
        pos = transform.position;
        pos.y += size;

        pos = LineVsBlocksCameraFollow.Instance.mainCamera.WorldToScreenPoint(pos);
        if (pos.y < deactivatePosition)
        {
            LineVsBlocksPlatformManager.Instance.Remove(gameObject);
        }
    }
}
