/*
 * Moves the Dip Dop player right at a fixed speed and drives its hop as an arc over progress t
 * from 0 to 1. A click restarts t and drops the player straight to the ground. A downward raycast
 * hits bars, damages them and cuts the hop short. The easy level hands each frame to the spring
 * jump instead. Level-start events set per-difficulty positions and tuning. Death and level
 * completion play feedback and then, after a wait, hand over to the level or game manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using DG.Tweening;
public class DipDopPlayerController : MonoBehaviour
{
    public static DipDopPlayerController instance;
    /// <summary>
    /// Starts as an empty delegate so Invoke works without a null check when nobody has subscribed.
    /// </summary>
    public static Action OnHit = delegate { };

    private float clickJumpSpeed = 15f;
    private float normalJumpSpeed = 0.5f;
    /// <summary>
    /// Rate added to t per second: 0.5 makes a normal hop take 2s, and a click swaps in 15 scaled
    /// by the drop distance.
    /// </summary>
    private float jumpSpeed = 0.5f;
    private float jumpHeight = 2f;
    private float moveSpeed = 3f;
    /// <summary>
    /// Hop progress. Jump only advances the arc while it is below 1, and HitObstacle sets it to 2
    /// so the next frame takes the landing branch.
    /// </summary>
    private float t;
    [HideInInspector]
    public bool isHit;
    private bool isJumped;
    private Vector3 targetPositon;
    private Vector3 startPosition;

    public DipDopPlayerViews playerView;
    private Transform playerTransform;
    public TextMeshPro noOfSegments;
    public int currentNoOfSegments;

    public bool isDead;
    private bool isJumpingDownByClick;

    private RaycastHit2D hit;
    public LayerMask barLayer;

    public DipDopSpringJump springJump;
    private bool isToAutoJump;

    public DipDopTutorial tutorial;

    /// <summary>
    /// Length of the downward bar raycast; the easy level raises it to 0.21.
    /// </summary>
    private float dist = 0.13f;

    public bool isInRocketMode;
    private Sequence rocketModeSequence;

    public int currentHitInRocketMode;
    public int maxHitToDisableRocketMode = 7;
    public int intervalToGetRocketMode = 5;
    public int currentIntervalToGetRocketMode;

    private Vector3 height;

    private void OnEnable()
    {
        GameEvents.OnLevelStart += SetLevelProperties;
        GameEvents.OnGamePlay += OnGamePlay;
    }

    private void OnDisable()
    {
        GameEvents.OnLevelStart -= SetLevelProperties;
        GameEvents.OnGamePlay -= OnGamePlay;
    }

    private void OnGamePlay()
    {
        if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE)
        {
            DipDopPlatformController.Instance.restPlatformStairLevel.transform.position = new Vector3(2.5f, 0f, 0f);
            DipDopPlatformController.Instance.restPlatformStairLevel.SetActive(true);
        }
    }

    /// <summary>
    /// Only the first matching difficulty is applied; if none matches, the field defaults stay.
    /// </summary>
    private void SetLevelProperties(LevelInfo levelInfo)
    {
        if (LevelManager.IsInEasyLevel)
        {
            SetEasyLevel();
        }
        else if (LevelManager.IsInMediumLevel)
        {
            SetMediumLevel();
        }
        else if (LevelManager.IsInHardLevel)
        {
            SetHardLevel();
        }
    }

    private void SetEasyLevel()
    {
        playerView.playerRotateScript.enabled = false;
        playerView.playerRenderer.gameObject.transform.localRotation = Quaternion.identity;

        playerView.trailRenderer.enabled = false;

        dist = 0.21f;
        playerView.playerTransform.position = new Vector3(4f, 0.6f, 0f);
        springJump.springView.gameObject.transform.position = new Vector3(4f, 0.2f, 0f);
        springJump.springView.gameObject.SetActive(true);
        DipDopPlatformController.Instance.restPlatformSpringLevel.transform.position = new Vector3(4f, 0f, 0f);
        DipDopPlatformController.Instance.restPlatformSpringLevel.SetActive(true);
    }

    private void SetMediumLevel()
    {
        playerView.playerTransform.position = new Vector3(2f, 0f, 0f);
        jumpHeight = 2.5f;
        moveSpeed = 2f;
        DipDopPlatformController.Instance.restPlatformStairLevel.transform.position = new Vector3(2.5f, 0f, 0f);
        DipDopPlatformController.Instance.restPlatformStairLevel.SetActive(true);
    }

    private void SetHardLevel()
    {
        playerView.playerSegmentStatus.SetActive(false);
        DipDopPlatformController.Instance.restPlatformStairLevel.transform.position = new Vector3(2.5f, 0f, 0f);
        DipDopPlatformController.Instance.restPlatformStairLevel.SetActive(true);
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // The spring starts hidden, and only SetEasyLevel shows it again.
        springJump.springView.gameObject.SetActive(false);
    }

    private void Start()
    {
        playerView.playerRenderer.sprite = PurchaseManager.GetSelectedItemSprite();

        Add(4);
        playerTransform = playerView.transform;
        // Start and target begin equal, so the first hop rises and falls in place. Its landing
        // branch then sets the ground target to y 0.
        startPosition = playerView.playerRoot.localPosition;
        targetPositon = playerView.playerRoot.localPosition;
    }

    private void Update()
    {
        if (!GlobalData.isInGamePlay)
            return;

        if (GlobalData.isInPause)
            return;

        // Clicks on UI skip the whole frame, movement included.
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            return;

        if (LevelManager.IsInEasyLevel)
        {
            // After death the spring keeps updating only while it is auto jumping.
            if (!isDead || springJump.isInAutoJump)
            springJump.DoUpdate();
            return;
        }

        if (!isDead || isToAutoJump)
        {
            // Forward motion moves playerView.transform, while Jump only sets playerRoot's local
            // position, so the two stack.
            playerTransform.Translate(Vector3.right * Time.deltaTime * moveSpeed);

            if (Input.GetMouseButtonDown(0))
            {
                GamePlayTutorial.HideTutorial(true);
                // The drop starts from the current root position with t reset. isHit is cleared so
                // a bar can be hit on the way down.
                startPosition = playerView.playerRoot.localPosition;
                t = 0;
                jumpSpeed = clickJumpSpeed;
                isJumpingDownByClick = true;
                isHit = false;
            }

            Jump();
        }
    }

    public void EnableRocketMode()
    {
        isInRocketMode = true;
        // Four 0.2s colour tweens, each colour fetched when appended, repeat forever as a 0.8s
        // cycle until DisableRocketMode kills the sequence.
        rocketModeSequence = DOTween.Sequence();
        rocketModeSequence.Append(playerView.playerRenderer.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.Append(playerView.playerRenderer.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.Append(playerView.playerRenderer.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.Append(playerView.playerRenderer.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.SetLoops(-1);
        SoundManager.PlaySound(SoundManager.Instance.sound_power);
    }

    public void DisableRocketMode()
    {
        currentIntervalToGetRocketMode = 0;
        isInRocketMode = false;
        rocketModeSequence.Kill();
        playerView.playerRenderer.DOColor(Color.white, 0.2f);
        currentHitInRocketMode = 0;
    }

    public void Jump()
    {
        if (t < 1)
        {
            if (isJumpingDownByClick)
                t += Time.deltaTime * jumpSpeed / Vector3.Distance(startPosition, targetPositon);
            else
                t += Time.deltaTime * jumpSpeed;

            height = Vector3.up * Mathf.Sin(Mathf.PI * t);
            // t can pass 1 on the last frame, which would make the sine negative. The clamp stops
            // the arc from dipping below the line.
            height.y = height.y < 0 ? 0 : height.y;

            // Past the apex of a normal hop, the previous hit is forgotten so the descent can hit
            // another bar.
            if (!isJumpingDownByClick && t > 0.5f)
            {
                isHit = false;
            }

            hit = Physics2D.Raycast(playerView.playerMiddle.position, Vector2.down, dist, barLayer);

            if (!isHit && hit.collider != null)
            {
                HitObstacle();
            }
            else
            {
                if (isJumpingDownByClick)
                {
                    playerView.playerRoot.localPosition = Vector3.Lerp(startPosition, targetPositon, t);
                }
                else
                {
                    // With jumpHeight 2, the peak at t 0.5 is 2 units above the straight line
                    // between start and target.
                    playerView.playerRoot.localPosition = Vector3.Lerp(startPosition, targetPositon, t) + (height * jumpHeight);
                }
            }
        }
        else
        {
            // Landing: the next hop starts here and aims at the same point with y 0, at normal
            // speed.
            startPosition = playerView.playerRoot.localPosition;
            targetPositon = playerView.playerRoot.localPosition;
            targetPositon.y = 0f;

            jumpSpeed = normalJumpSpeed;

            isJumped = false;
            t = 0;
            isJumpingDownByClick = false;

            if (isToAutoJump)
            {
                // During auto jump, each landing plays the hit feedback.
                SoundManager.PlaySound(SoundManager.Instance.sound_hit);
                VibrationManager.TriggerVibration(HapticTypes.LightImpact);
            }
        }
    }

    /// <summary>
    /// Returns false while a hit is still latched. On a hit, it records where the spring should
    /// land: at the hit point, with y set 0.2 above the bar's parent.
    /// </summary>
    public bool IsHitByObstacle()
    {
        if (isHit)
        {
            return false;
        }

        hit = Physics2D.Raycast(playerView.playerMiddle.position, Vector2.down, dist, barLayer);
        if (hit.collider != null)
        {
            HitObstacle();
            springJump.obstacleHitPosition = hit.point;
            springJump.obstacleHitPosition.y = hit.collider.transform.parent.position.y + 0.2f;
            return true;
        }
        else
        {
            return false;
        }
    }

    private void HitObstacle()
    {
        isHit = true;
        t = 2f;
        // The ray's collider must have a parent carrying DipDopBarObstacle.
        var barObstacle = hit.collider.transform.parent.GetComponent<DipDopBarObstacle>();
        barObstacle.Hit(hit.point);
        barObstacle.Reduce();

        if (isInRocketMode)
        {
            currentHitInRocketMode++;
            // With the default of 7, the seventh bar hit while in rocket mode ends it.
            if (currentHitInRocketMode >= maxHitToDisableRocketMode)
                DisableRocketMode();
        }

        SoundManager.PlaySound(SoundManager.Instance.sound_hit);
        VibrationManager.TriggerVibration(HapticTypes.LightImpact);
        OnHit.Invoke();
    }

    public void Add(int len)
    {
        currentNoOfSegments += len;
        noOfSegments.text = currentNoOfSegments.ToString();
    }

    public void Remove(int len)
    {
        currentNoOfSegments -= len;
        noOfSegments.text = currentNoOfSegments.ToString();
    }

    public void DestroyPlayer(bool isLevelComplete = false)
    {
        isDead = true;
        // The coroutine starts on both paths, so the handover happens after its wait whether the
        // player failed or finished.
        StartCoroutine(GoToGameOver(isLevelComplete));

        if (!isLevelComplete)
        {
            if (LevelManager.IsInEasyLevel)
                springJump.springView.gameObject.SetActive(false);

            playerView.gameObject.SetActive(false);
            noOfSegments.gameObject.SetActive(false);
            ShowDestroyAnim();

            // Flashes the background white and fades it to black over 0.6s, alongside the shake.
            DipDopCamera.Instance.mainCamera.backgroundColor = Color.white;
            DipDopCamera.Instance.mainCamera.DOColor(Color.black, 0.6f);
            DipDopCamera.Instance.Shake();

            SoundManager.PlaySound(SoundManager.Instance.sound_gameOver);
            VibrationManager.TriggerVibration(HapticTypes.Failure);
        }
        else
        {
            noOfSegments.gameObject.SetActive(false);
            DipDopCamera.Instance.levelCompleteParticle.SetActive(true);

            SoundManager.PlaySound(SoundManager.Instance.sound_complete_challenge);
        }

    }

    private void ShowDestroyAnim()
    {
        var pos = playerView.playerRenderer.transform.position;
        var ps = DipDopPlatformController.Instance.particlePooler.PoolFirstPrefab();
        ps.transform.position = pos;
        // A pooled particle object takes the first prefab's rotation and a white start colour
        // before playing at the renderer's position.
        ps.transform.rotation = DipDopPlatformController.Instance.particlePooler.firstPrefab.transform.rotation;
        var main = ps.GetComponent<ParticleSystem>().main;
        main.startColor = Color.white;
        ps.SetActive(true);
        ps.GetComponent<ParticleSystem>().Play();
    }

    public IEnumerator GoToGameOver(bool isLevelComplete = false)
    {
        if (!isLevelComplete)
            yield return PV.W_1;
        else
            yield return PV.W_2;

        // In level mode the result goes to LevelManager, and otherwise the game is over on the
        // PogoJump scene.
        if (LevelManager.IsInLevel)
        {
            LevelManager.LevelOver(isLevelComplete, 0f);
        }
        else
        {
            GameManager.GameOver(Scenes.PogoJump, 0f);
        }
    }

    /// <summary>
    /// Freezes the camera and platform deactivation, and lets Update keep moving the player after
    /// death. Hops get quicker and lower: a rate of 2 makes each hop last 0.5s at height 1.5.
    /// </summary>
    public void AutoJump()
    {
        isToAutoJump = true;
        DipDopCamera.Instance.isToStopFollow = true;
        DipDopPlatformController.Instance.isToStopDeactivationOfPlatform = true;

        jumpHeight = 1.5f;
        moveSpeed = 2f;
        normalJumpSpeed = 2f;
    }
}
