/*
 * Drives the player's snake: Update pushes the head forward at verticalMoveSpeed and eases its x
 * toward currentSide, which each tap flips between +side and -side. The speed comes from the level
 * difficulty when a level starts. Add and Remove change the segment count and keep the floating
 * counter text in step. Outside medium levels, losing the head with no segments left ends the
 * game. In medium levels, losing the last segment finishes the level instead: circle obstacles
 * stop colliding with segments and are destroyed from the lowest up, one per wait. While rocket
 * mode is on, hits add score but keep segments.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class LineVsBlocksPlayerController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake only; a later copy does not replace it.
    /// </summary>
    public static LineVsBlocksPlayerController instance;

    public bool isMoving;
    public Snake snake;

    public Transform segmentStatus;

    public TextMeshPro noOfSegments;

    /// <summary>
    /// Default only; replaced on level start, by SetMoveSpeed, and with 6 when a medium level
    /// finishes.
    /// </summary>
    float verticalMoveSpeed = 4f;
    float horizontalMoveSpeed = 10f;

    public bool isDead;
    /// <summary>
    /// side is the lane distance from centre, and currentSide is the target x, always +side or
    /// -side after a flip.
    /// </summary>
    public float side = 1.5f;
    public float currentSide = 1.5f;
    /// <summary>
    /// Scaled by verticalMoveSpeed and Time.deltaTime each frame in Update.
    /// </summary>
    Vector3 moveDirection = PV.UP;

    public bool isControlDisabled;
    public LineVsBlockTutorial tutorial;

    public bool isInRocketMode;
    public int maxHitToDisableRocketMode = 7;
    public int currentHitInRocketMode;

    public int intervalToGetRocketMode = 5;
    public int currentIntervalToGetRocketMode;

    /// <summary>
    /// Reused buffer, because Transform.position returns a copy that has to be edited and written
    /// back.
    /// </summary>
    Vector3 pos;


    private void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so a disabled controller ignores level
        // starts.
        GameEvents.OnLevelStart += SetVerticalSpeed;
    }
    private void OnDisable()
    {
        GameEvents.OnLevelStart -= SetVerticalSpeed;
    }

    void SetVerticalSpeed(LevelInfo levelInfo)
    {
        // If none of the three difficulty flags is set, the speed keeps its previous value.
        if (LevelManager.IsInEasyLevel)
        {
            verticalMoveSpeed = LineVsBallLevelManager.Instance.GetLevelSpeedUp(LineVsBallLevelManager.Instance.EASY_LEVEL,
                LevelManager.CurrentLevelNumber);
        }
        else if (LevelManager.IsInMediumLevel)
        {
            verticalMoveSpeed = LineVsBallLevelManager.Instance.GetLevelSpeedUp(LineVsBallLevelManager.Instance.MEDIUM_LEVEL,
                LevelManager.CurrentLevelNumber);
        }
        else if (LevelManager.IsInHardLevel)
        {
            verticalMoveSpeed = LineVsBallLevelManager.Instance.GetLevelSpeedUp(LineVsBallLevelManager.Instance.HARD_LEVEL,
                LevelManager.CurrentLevelNumber);
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        // The snake starts with three segments; each Add also refreshes the counter text.
        Add(); Add(); Add();
    }

    void Update()
    {
        // Outside gameplay or while paused, nothing moves, no game over is checked and taps are
        // ignored.
        if (!GlobalData.isInGamePlay)
        {
            return;
        }

        if (GlobalData.isInPause) return;


        if (isMoving && snake.head != null)
        {
            // Example: speed 4 at a frame time of 0.02 s moves the head 0.08 units.
            snake.head.position += moveDirection * (verticalMoveSpeed * Time.deltaTime);

            pos = snake.head.position;
            // With a frame time of 0.02 the lerp factor is 0.2, so a flip from 1.5 to -1.5 puts x
            // at 0.9 after the first frame and keeps closing 20% of the gap.
            pos.x = Mathf.Lerp(pos.x, currentSide, Time.deltaTime * horizontalMoveSpeed);
            snake.head.position = pos;

            segmentStatus.position = pos;

        }

        // Runs on every gameplay frame, even when isMoving is false.
        snake.UpdateMove();

        // isDead makes game over fire only once; medium levels are skipped because they end
        // through CheckToFinishMediumLevel.
        if (!snake.head.gameObject.activeInHierarchy && !isDead && snake.segments.Count == 0)
        {
            if (!LevelManager.IsInMediumLevel)
            {
                isDead = true;
                DoGameOver(false, 1f);
            }
        }

        // Clicks over UI elements do not toggle the lane.
        if (EventSystem.current.IsPointerOverGameObject()) return;
        if (Input.GetMouseButtonDown(0) && !isControlDisabled && !isDead)
        {
            GamePlayTutorial.HideTutorial(true);
            ToggleSide();
        }
    }

    void CheckToFinishMediumLevel()
    {
        // isDead doubles as a done flag, so FinishMediumLevel runs only once.
        if (snake.currentNoOfSegments < 1 && !isDead)
        {
            isDead = true;
            FinishMediumLevel();
        }
    }

    void FinishMediumLevel()
    {
        LineVsBlocksPlatformManager.Instance.SetFinishLine();

        LineVsBlocksEvents.OnMediumLevelFinished();

        isControlDisabled = true;

        verticalMoveSpeed = 6f;
        
        // Lets the rest of the snake pass through circles while they are being destroyed.
        Physics2D.IgnoreLayerCollision(LineVsBlocksLayers.Instance.segmentLayer, LineVsBlocksLayers.Instance.circleLayer, true);

        GameObject[] circleObstacles = GameObject.FindGameObjectsWithTag("CircleObstacle");

        // Ascending y, so the lowest obstacle is destroyed first.
        GameObject[] objectsSortedByHeight = circleObstacles.OrderBy(gameObject => gameObject.transform.position.y).ToArray();

        StartCoroutine(WaitAndDestroy(objectsSortedByHeight));

    }

    /// <summary>
    /// Works on the array found when the level finished, destroying one circle per PV.W_P1 wait.
    /// </summary>
    IEnumerator WaitAndDestroy(GameObject[] obstacles)
    {
        var totalCircleObstacles = obstacles.Length;
        for (int i = 0; i < totalCircleObstacles; i++)
        {
            obstacles[i].GetComponent<LineVsBlocksCircleObstacle>().DestroyCircle();
            yield return PV.W_P1;
        }
    }

    public void Add()
    {
        snake.Add();
        noOfSegments.text = snake.currentNoOfSegments.ToString();
    }

    public void Remove(GameObject segment)
    {
        // In medium levels, the check runs before removal and returns early once no segments
        // remain.
        if (LevelManager.IsInMediumLevel)
        {
            CheckToFinishMediumLevel();
            if (snake.currentNoOfSegments == 0)
            {
                return;
            }
        }

        // In infinite mode every hit scores one point, even in rocket mode.
        if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
        {
            if (snake.head != null)
            {
                ScoreManager.UpdateScore(1);
            }
        }

        // Rocket mode keeps the segment, so the snake does not shrink.
        if (!isInRocketMode)
        {
            snake.Remove(segment);
            noOfSegments.text = snake.currentNoOfSegments.ToString();
        }
        // Checked again after removal, so losing the last segment finishes the level right away.
        if (LevelManager.IsInMediumLevel) CheckToFinishMediumLevel();
    }

    void ToggleSide()
    {
        // Any value other than +side, including a stale one after side changed, moves to +side.
        currentSide = currentSide.IsEqual(side) ? -side : side;
        LineVsBlocksCameraFollow.Instance.ResetCamPosition();
    }

    public void ReturnToSide()
    {
        // In infinite and medium play, this also arms a warning after 2 s; the flag stops a second
        // Invoke from stacking.
        if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE ||
            LevelManager.IsInMediumLevel)
        {
            if (!timerSetForWarning)
            {
                timerSetForWarning = true;
                // The method is invoked by its string name, and CancelInvoke below uses the same
                // string, so both must match the method name.
                Invoke("ShowWarning", 2f);
            }

        }
        currentSide = currentSide.IsEqual(side) ? -side : side;
        LineVsBlocksCameraFollow.Instance.ResetCamPosition();
    }

    bool timerSetForWarning;
    void ShowWarning()
    {
        timerSetForWarning = false;
        LineVsBlocksWarning.Instance.ShowWarning();
    }

    /// <summary>
    /// Cancels any pending warning and hides one already on screen.
    /// </summary>
    public void DisableShowWarning()
    {
        if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE ||
            LevelManager.IsInMediumLevel)
        {
            if (timerSetForWarning)
            {
                timerSetForWarning = false;
                CancelInvoke("ShowWarning");
            }

            if (LineVsBlocksWarning.Instance.isShowingWarning)
            {
                LineVsBlocksWarning.Instance.HideWarning();
            }
        }
    }

    public void ToggleSide(float _side)
    {
        // The new distance is stored before the flip; for example, side 2 with currentSide 1.5
        // goes to 2.
        side = _side;

        currentSide = currentSide.IsEqual(side) ? -side : side;
        LineVsBlocksCameraFollow.Instance.ResetCamPosition();
    }

    public void SetMoveSpeed(float _verticalMoveSpeed, float _horizontalMoveSpeed)
    {
        verticalMoveSpeed = _verticalMoveSpeed;
        horizontalMoveSpeed = _horizontalMoveSpeed;
    }

    /// <summary>
    /// Hides the counter, then in infinite mode always takes the failure path; in level mode,
    /// isLevelComplete picks success or failure.
    /// </summary>
    public void DoGameOver(bool isLevelComplete = false, float delay = 0f, bool isToPlaySound = true)
    {

        if (noOfSegments.gameObject.activeInHierarchy)
        {
            noOfSegments.gameObject.SetActive(false);
        }


        if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
        {
            if (isToPlaySound)
            {
                SoundManager.PlaySound(SoundManager.Instance.sound_gameOver);
                VibrationManager.TriggerVibration(HapticTypes.Failure);
            }
            LineVsBlocksCameraFollow.Instance.mainCamera.backgroundColor = Color.white;
            // Flashes the background white, then DOTween fades it to black over 0.6 s.
            LineVsBlocksCameraFollow.Instance.mainCamera.DOColor(Color.black, 0.6f);

            GameManager.GameOver(Scenes.LineVsBall, delay);
        }
        else if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
        {
            if (isLevelComplete)
            {
                if (isToPlaySound)
                {
                    SoundManager.PlaySound(SoundManager.Instance.sound_complete_challenge);
                }
                LevelManager.LevelOver(true, delay);
            }
            else
            {
                if (isToPlaySound)
                {
                    SoundManager.PlaySound(SoundManager.Instance.sound_gameOver);
                    VibrationManager.TriggerVibration(HapticTypes.Failure);
                }
                LineVsBlocksCameraFollow.Instance.mainCamera.backgroundColor = Color.white;
                LineVsBlocksCameraFollow.Instance.mainCamera.DOColor(Color.black, 0.6f);

                LevelManager.LevelOver(false, delay);
            }
        }


    }

    /// <summary>
    /// Start as empty delegates, so they can be invoked with no subscribers and no null check.
    /// </summary>
    public static System.Action OnEnableRocketMode = delegate { };
    public static System.Action OnDisableRocketMode = delegate { };
    public void EnableRocketMode()
    {
        isInRocketMode = true;
        OnEnableRocketMode();
        SoundManager.PlaySound(SoundManager.Instance.sound_power);
    }

    public void DisableRocketMode()
    {
        // Clears both rocket counters along with the flag, so the next rocket mode starts fresh.
        currentIntervalToGetRocketMode = 0;
        isInRocketMode = false;
        currentHitInRocketMode = 0;
        OnDisableRocketMode();
    }

}
