/*
 * Drives the spring jump: holding the mouse squeezes a spring under the ball and builds power
 * toward 1, and releasing, or reaching 0.98 power, launches the ball on a sine arc whose length
 * and height scale with that power. DoUpdate is not a Unity message, so its owner must call it
 * every frame. It checks game state and UI touches, then runs squeeze, release, the arc step and
 * spring-following in that order. TerminateJump ends a jump on landing or obstacle hit and
 * rebuilds the spring at obstacleHitPosition with an elastic tween. DoAutoJump queues one jump
 * without input through isToAutoJump, which the next DoUpdate consumes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DipDopSpringJump : MonoBehaviour
{
    public DipDopPlayerController playerController;
    public DipDopSpringView springView;

    SpriteRenderer playerRenderer;
    Transform playerTransform;
    Transform playerSpriteHolder;

    /// <summary>
    /// Each frame closes a clickSqueezeSpeed*deltaTime share of the gap to maxPower: at 60 fps that
    /// is 5%, so power reaches the 0.98 auto-release threshold after about 76 frames, roughly 1.3
    /// s.
    /// </summary>
    float clickSqueezeSpeed = 3;
    /// <summary>
    /// Rate at which the ball eases back onto the spring top after a jump ends.
    /// </summary>
    float normalSquuzeSpeed = 20f;
    float power;
    float jumpSpeed;

    Vector3 originalScale = PV.V_1_1_1;
    Vector3 squeezedScale = new Vector3(1.44f, 0.7f, 1);

    /// <summary>
    /// Jump speed is mapped linearly from power: power 0.3 gives 1.75, power 1 gives 3.5.
    /// </summary>
    const float minJumpSpeed = 1.0f;
    const float maxJumpSpeed = 3.5f;
    bool isInJump = false;
    bool isToPlaySqueezeSound = true;

    /// <summary>
    /// Power is raised to minPower at release, so a short tap still jumps; the range values scale
    /// horizontal distance and arc height by power.
    /// </summary>
    float minPower = 0.3f;
    float maxPower = 1;
    float maxRangeX = 3f;
    float maxRangeY = 2.7f;

    /// <summary>
    /// Jump progress from 0 to 1, reset to 0 by TerminateJump.
    /// </summary>
    float t = 0;

    Vector3 startPosition;
    Vector3 targetPosition;

    float targetPositionX;
    float targetPositionY;

    /// <summary>
    /// Where the spring is placed when a jump ends; Jump writes the landing point here before
    /// terminating.
    /// </summary>
    [HideInInspector]
    public Vector3 obstacleHitPosition;

    bool isShaking = false;
    /// <summary>
    /// Set when power hits the threshold while the button is still held, so further holding does
    /// not squeeze again until the button is lifted.
    /// </summary>
    bool isAutoReleased = false;
    bool isUserControlDisabled = false;

    void Start()
    {
        playerRenderer = playerController.playerView.playerRenderer;
        playerTransform = playerController.playerView.playerTransform;
        playerSpriteHolder = playerController.playerView.playerSpriteHolder;
    }
    /// <summary>
    /// Animator parameter hash for the shake bool, computed once.
    /// </summary>
    int shake = Animator.StringToHash("shake");

    public void DoUpdate()
    {
        if (GlobalData.isInGameOver || !GlobalData.isInGamePlay)
        {
            return;
        }

        if (EventSystem.current.IsPointerOverGameObject()) return;


        // && binds tighter than ||, so a pending auto jump enters this branch even when user
        // control is disabled or no button is held.
        if (Input.GetMouseButton(0) && !isUserControlDisabled || isToAutoJump)
        {
            GamePlayTutorial.HideTutorial(true);
            if (!isAutoReleased)
            {
                Squeeze();
            }
        }

        // Releases only while grounded; if the squeeze already auto-released, this just clears the
        // flag.
        if (Input.GetMouseButtonUp(0) && !isUserControlDisabled || isToAutoJump)
        {
            if (!isInJump)
            {
                if (!isAutoReleased)
                {
                    Release();
                }
                isAutoReleased = false;
            }
        }

        // Clears the flag during a jump too, because the branch above skips its reset while
        // isInJump is true.
        if (Input.GetMouseButtonUp(0))
        {
            isAutoReleased = false;
        }

        // An obstacle hit ends the jump before the arc step, so Jump and HideSpring do not run
        // that frame.
        if (DipDopPlayerController.instance.IsHitByObstacle())
        {
            TerminateJump();
        }
        else if (isInJump)
        {
            Jump();
            // Called on every jump frame, so the fade tween restarts each frame from the current
            // color.
            HideSpring();
        }

        if (isToFollowSpringTop)
        {
            FollowSpringTop();
        }
    }

    private void Release()
    {
        // Consumes the pending auto jump so it fires only once.
        isToAutoJump = false;

        StopShake();
        InitializeJump();
        ExpandSpring();

        SoundManager.StopSound(SoundManager.Instance.springSquueezeSource);
        SoundManager.PlaySound(SoundManager.Instance.sound_dipdop_spring_Release);
    }

    private void Squeeze() {
        if (!isInJump)
        {
            isToFollowSpringTop = false;
            // In an auto jump this runs once before Release in the same DoUpdate: power goes from
            // 0 to about 0.05 at 60 fps, which InitializeJump raises to 0.3.
            power = Mathf.Lerp(power, maxPower, clickSqueezeSpeed * Time.deltaTime);

            // During an auto jump only power grows; spring visuals, shake, sound and auto-release
            // are skipped.
            if (!isInAutoJump)
            { 
                KillExpandSpringTween();
                springView.spring.localScale = Vector3.Lerp(springView.spring.localScale, springView.squeezedScale, clickSqueezeSpeed * 1.5f * Time.deltaTime);
                Shake();
                KillFadeSpringTween();
                springView.springRenderer.color = Color.Lerp(springView.springRenderer.color, Color.red, clickSqueezeSpeed * Time.deltaTime);
                SetBallInTopOfSpring();
                // On reaching 0.98 this releases mid-hold and sets isAutoReleased.
                AutoRelease();
                // Plays the squeeze sound once per grounded phase; TerminateJump re-arms it.
                if (isToPlaySqueezeSound)
                {
                    isToPlaySqueezeSound = false;
                    SoundManager.PlaySound(SoundManager.Instance.springSquueezeSource);
                }
            }
        }
    }

    /// <summary>
    /// Calls when player touch the "Squueze" spring after squeezing.
    /// </summary>
    private void Shake()
    {
        // Starts both shake animators once power passes 0.85; isShaking prevents re-enabling them
        // every frame.
        if(power > 0.85f && !isShaking)
        {
            isShaking = true;

            playerController.playerView.playerShake.enabled = true;
            playerController.playerView.playerShake.SetBool(shake , true);

            springView.springShake.enabled = true;
            springView.springShake.SetBool(shake, true);
        }
    }

    private void AutoRelease()
    {
        if (power > 0.98f)
        {
            isAutoReleased = true;
            Release();
        }
    }

    private void SetBallInTopOfSpring()
    {
        playerTransform.localPosition = springView.springTop.position;
    }

    private void StopShake()
    {
        playerController.playerView.playerShake.SetBool(shake, false);
        playerController.playerView.playerShake.enabled = false;

        // Disabling the animators leaves their last offsets in place, so the player sprite's x and
        // the spring's local position are zeroed by hand.
        Vector3 playerSpritePosition = playerController.playerView.playerRenderer.gameObject.transform.localPosition;
        playerSpritePosition.x = 0;
        playerController.playerView.playerRenderer.gameObject.transform.localPosition = playerSpritePosition;

        springView.springShake.SetBool(shake, false);
        springView.springShake.enabled = false;
        springView.springRenderer.gameObject.transform.localPosition = PV.V_0_0_0;

        isShaking = false;
    }

    private void InitializeJump()
    {        
        // Example: power 0.5 gives jumpSpeed 2.25, a target 1.5 right of the start, and
        // targetPositionY of start y plus 1.35.
        power = Mathf.Max(minPower, power);

        jumpSpeed = Mathf.Lerp(minJumpSpeed, maxJumpSpeed, power);

        startPosition = playerTransform.position;
        targetPosition = new Vector3(startPosition.x + maxRangeX * power , startPosition.y + maxRangeY * power);
        targetPositionX = startPosition.x + maxRangeX * power;
        targetPositionY = startPosition.y + maxRangeY * power;

        springView.isToFadeSpring = true;
        isInJump = true;

        DipDopCamera.Instance.MoveCamera();

    }

    Vector3 playerTransformPosition = new Vector3();

    private  void Jump()
    {
        // Clears the controller's isHit flag once the arc passes its midpoint.
        if(t > 0.5f)
        {
            DipDopPlayerController.instance.isHit = false;
        }

        if(t < 1)
        {
            // Progress rate is jumpSpeed over horizontal distance: power 1 gives 3.5/3 ≈ 1.17 per
            // second, an arc of about 0.86 s; power 0.3 gives 1.75/0.9 ≈ 1.94, about 0.51 s.
            // minPower keeps the divisor at least 0.9.
            t += Time.deltaTime * jumpSpeed  / Mathf.Abs(targetPositionX - startPosition.x);

            playerTransformPosition.x = Mathf.Lerp(startPosition.x , targetPositionX , t);
            // Height blends linearly from start y toward 0 and adds a half-sine bump peaking at t
            // = 0.5 with amplitude targetPositionY.
            playerTransformPosition.y = Mathf.Lerp(startPosition.y , 0 , t) + Mathf.Sin(Mathf.PI * t) * targetPositionY;

            playerTransform.localPosition = playerTransformPosition; 
        }
        else
        {
            // The final position becomes where TerminateJump places the spring.
            obstacleHitPosition.x = playerTransform.position.x;
            obstacleHitPosition.y = playerTransform.position.y;
            TerminateJump();
        }

    }

    bool isToAutoSqeeze = false;
    bool isToAutoJump = false;
    [HideInInspector]
    public bool isInAutoJump = false;
    /// <summary>
    /// Called automatically when the player loss, for jumping the spring, there is no touch reference, so 
    /// we need to do automatic jump. 
    /// </summary>
    public void DoAutoJump()
    {
        isUserControlDisabled = true;
        isToAutoSqeeze = true;
        isInAutoJump = true;
        // Ends any jump in progress; with isInAutoJump already set, TerminateJump skips the spring
        // rebuild.
        TerminateJump();
        DipDopPlatformController.Instance.isToStopDeactivationOfPlatform = true;
        DipDopCamera.Instance.isToStopFollow = true;
        // Queues the jump: the next DoUpdate treats isToAutoJump as a press and release in the
        // same frame.
        StopAutoSqeeze();

        SoundManager.PlaySound(SoundManager.Instance.sound_hit);
        VibrationManager.TriggerVibration(HapticTypes.LightImpact);
    }

    private void StopAutoSqeeze()
    {
        isToAutoSqeeze = false;
        isToAutoJump = true;
    }

    void TerminateJump()
    {
        // Resets progress and power so the next squeeze starts from zero.
        t = 0;
        power = 0;
        isInJump = false;

        if (!isInAutoJump)
        {
            // Moves the spring to the landing point, snaps it to the squeezed shape and normal
            // color, then tweens it back to full height while the ball follows its top.
            springView.spring.position = obstacleHitPosition;

            KillExpandSpringTween();
            springView.spring.localScale = springView.squeezedScale;
            KillFadeSpringTween();
            springView.springRenderer.color = springView.normalColor;
            isToFollowSpringTop = true;

            ExpandSpring();

            isToPlaySqueezeSound = true;
        }
    }

    /// <summary>
    /// While set, the ball eases toward the spring top each frame; Squeeze clears it.
    /// </summary>
    bool isToFollowSpringTop = false;
	void FollowSpringTop()
    {
        playerTransform.localPosition = Vector3.Lerp(playerTransform.localPosition, springView.springTop.position, normalSquuzeSpeed * Time.deltaTime);
    }

    Tween expandSpring;
    /// <summary>
    /// Finished flags keep Kill from running on a tween that has completed or already been killed.
    /// </summary>
    bool isExpandSpringTweenFinished = false;
    void ExpandSpring()
    {
        KillExpandSpringTween();
        isExpandSpringTweenFinished = false;
        // Only the y scale is tweened, over 0.5 s with an elastic overshoot.
        expandSpring = springView.spring.DOScaleY(springView.normalScale.y , 0.5f).SetEase(Ease.OutElastic).OnComplete(()=> {
            isExpandSpringTweenFinished = true;
        });
    }

    void KillExpandSpringTween()
    {
        if(!isExpandSpringTweenFinished && expandSpring != null)
        {
            isExpandSpringTweenFinished = true;
            expandSpring.Kill();
        }
    }

    bool isFadeSpringTweenFinished = false;
    Tween fadeSpring;
    void HideSpring()
    {
        KillFadeSpringTween();
        isFadeSpringTweenFinished = false;
        fadeSpring = springView.springRenderer.DOColor(springView.fadedColor , 0.25f).SetEase (Ease.Linear).OnComplete(()=> {
            isFadeSpringTweenFinished = true;
        }); ;
    }

    void KillFadeSpringTween()
    {
        if(!isFadeSpringTweenFinished && fadeSpring != null)
        {
            isFadeSpringTweenFinished = true;
            fadeSpring.Kill();
        }
    }
}
