/*
 * Controls the player ball. The first tap hands it to physics, each tap resets its velocity and
 * pushes it along its local up axis, and FixedUpdate moves it sideways along dir. Wall hits call
 * ToggleDirection, which reverses dir and asks DUnkBallPlatformController for a fresh platform on
 * the new side. Add and Remove keep the segment count shown on the ball, and DestroyPlayer ends
 * the run. Rocket mode raises the speed, cycles the color and leaves the segment count untouched
 * when points are removed.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class DunkBallPlayerController : MonoBehaviour
{
    public static DunkBallPlayerController Instance;

    public DunkBallPlayerView playerView;

    public float currentHorizontalSpeed;

    public Transform segmentStatus;

    public float verticalForce = 5;

    public float horizontalSpeed = 3;

    public float rocketModehorizontalSpeed = 4;

    public Vector2 dir = new Vector3(1, 0);

    public TextMeshPro noOfSegments;

    public int currentNoOfSegments;

    bool isToMove;

    bool isDead;

    public bool isLevelFinished;

    public bool isInRocketMode;

    Sequence rocketModeSequence;

    public int currentHitInRocketMode;

    public int maxHitToDisableRocketMode = 10;

    public int currentIntervalToGetRocketMode;

    public int intervalToGetRocketMode = 5;
    // Use this for initialization
    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    void Start()
    {
        dir = new Vector3(1, 0);
        currentHorizontalSpeed = horizontalSpeed;
        // Adds 4 to whatever currentNoOfSegments already holds and updates the label.
        Add(4);
    }

    public void EnableRocketMode()
    {
        isInRocketMode = true;
        // Four 0.2-second color steps repeat forever until DisableRocketMode kills the sequence.
        // Each step's color is fetched when the sequence is built.
        rocketModeSequence = DOTween.Sequence();
        rocketModeSequence.Append(playerView.sprite.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.Append(playerView.sprite.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.Append(playerView.sprite.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.Append(playerView.sprite.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.SetLoops(-1);
    }
    public void DisableRocketMode()
    {
        currentIntervalToGetRocketMode = 0;
        isInRocketMode = false;
        // Kill(true) completes the sequence before killing it, after which the sprite tweens back
        // to white and both rocket counters restart from 0.
        rocketModeSequence.Kill(true);
        playerView.sprite.DOColor(Color.white, 0.2f);
        currentHitInRocketMode = 0;
    }

    public void Update()
    {
        // Taps over UI elements are ignored, so pressing interface buttons does not also make the
        // ball jump.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        if (Input.GetMouseButtonDown(0) && !isDead && !isLevelFinished && GlobalData.isInGamePlay)
        {
            if (!isToMove)
            {
                isToMove = true;
                GamePlayTutorial.HideTutorial(false);
                playerView.rb.isKinematic = false;
                playerView.rz.enabled = true;
                playerView.trail.enabled = true;
            }
            SoundManager.PlaySound(SoundManager.Instance.sound_tap);
            // Zeroing the velocity first gives every tap the same jump whatever the current fall
            // speed. A negative verticalForce sends the ball the other way.
            playerView.rb.velocity = PV.V_0_0_0;
            playerView.rb.AddRelativeForce(PV.UP * verticalForce, ForceMode2D.Impulse);
        }
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the sideways step per
        // physics tick is constant.
        currentHorizontalSpeed = isInRocketMode ? rocketModehorizontalSpeed : horizontalSpeed;
        if (isToMove && !isDead)
        {
            playerView.transform.Translate(dir * currentHorizontalSpeed * Time.deltaTime);
        }
    }

    public void ToggleDirection(int side)
    {
        SoundManager.PlaySound(SoundManager.Instance.sound_hit);
        VibrationManager.TriggerVibration(HapticTypes.LightImpact);

        dir.x = side;

        // A negative side means the ball now heads left, so the left platform is hidden and a new
        // one is placed there. Active only checks the sign of its argument.
        if (side < 0)
        {
            DUnkBallPlatformController.Instance.leftPlatformView.Hide();
            DUnkBallPlatformController.Instance.Active(-2.5f);
        }
        else
        {
            DUnkBallPlatformController.Instance.rightPlatformView.Hide();
            DUnkBallPlatformController.Instance.Active(2.5f);
        }

        if (isInRocketMode)
        {
            DunkBallCameraController.Instance.SmallShake();
        }

        // The ball spins at 100 when its world x is positive and at -100 otherwise.
        playerView.rz.rotateSpeed = playerView.transform.position.x > 0 ? 100 : -100;
    }

    public void Add(int len)
    {
        currentNoOfSegments += len;

        noOfSegments.text = currentNoOfSegments.ToString();
    }

    /// <summary>
    /// Outside hard levels the removed amount always adds to the score, even in rocket mode, where
    /// only the segment count is left unchanged.
    /// </summary>
    public void Remove(int len)
    {
        if (!LevelManager.IsInHardLevel)
        {
            ScoreManager.UpdateScore(len);
        }

        if (LevelManager.IsInLevel)
        {
            InternalViewManager.Instance.gamePlayView.gameScoreInfoRect.GetComponent<GameScoreInfo>().score.text = ScoreManager.Score.ToString() + "/" + DunkBallLevelController.Instance.currentProperty.score;
        }

        if (!isInRocketMode)
        {
            currentNoOfSegments -= len;
            noOfSegments.text = currentNoOfSegments.ToString();
        }

    }

    public void DestroyPlayer()
    {
        // The background flashes white and then fades to black over 0.6 seconds.
        DunkBallCameraController.mainCamera.backgroundColor = Color.white;
        DunkBallCameraController.mainCamera.DOColor(Color.black,0.6f);

        SoundManager.PlaySound(SoundManager.Instance.sound_gameOver);
        VibrationManager.TriggerVibration(HapticTypes.Failure);
        DunkBallCameraController.Instance.Shake();
        isDead = true;
        playerView.gameObject.SetActive(false);
        noOfSegments.gameObject.SetActive(false);

        // Inside a level the loss is reported to LevelManager as a failed level; otherwise
        // GameManager ends the DunkBall scene's run.
        if (LevelManager.IsInLevel)
        {
            LevelManager.LevelOver(false,1);
        }
        else
        {
            GameManager.GameOver(Scenes.DunkBall, 1f);
        }
    }
}
