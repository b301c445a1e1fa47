/*
 * Drives one segment of the player's line: it picks the selected item sprite, tints the segment by
 * level type and color-switch state, runs a looping color overlay while rocket mode is on, and
 * resolves every trigger collision. Event subscriptions are made in Awake and dropped in
 * OnDestroy, so they stay live even while the object is disabled. Most collision branches act only
 * when this segment is the controller's current head, so overlapping body segments do not repeat
 * pickups or hits. Game state is read and changed through the player controller, color-switch
 * manager and level manager statics.
 */
using DG.Tweening;
using UnityEngine;

public class LineVsBlocksSegmentView : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public SpriteRenderer spriteRendererRocketMode;
    private Sequence rocketModeSequence;

    /// <summary>
    /// Heads are drawn slightly darker than the white body so the leading segment stands out.
    /// </summary>
    private static readonly Color normalColorHead = new Color(0.7f, 0.7f, 0.7f , 1);
    private static readonly Color normalColorBody = Color.white;

    private Transform _transform;

    public bool isHead;

    private void RegisterEvents()
    {
        LineVsBlocksEvents.OnColorSwitchObstacleHit += SetSegmentColor;
        GameEvents.OnLevelStart += SetSegmentColor;
        LineVsBlocksPlayerController.OnEnableRocketMode += EnableRocketMode;
        LineVsBlocksPlayerController.OnDisableRocketMode += DisableRocketMode;
    }

    private void DeRegisterEvents()
    {
        LineVsBlocksEvents.OnColorSwitchObstacleHit -= SetSegmentColor;
        GameEvents.OnLevelStart -= SetSegmentColor;
        LineVsBlocksPlayerController.OnEnableRocketMode -= EnableRocketMode;
        LineVsBlocksPlayerController.OnDisableRocketMode -= DisableRocketMode;
    }

    /// <summary>
    /// A segment enabled while rocket mode is already running missed the enable event, so it starts
    /// the overlay here; the instance check covers the case where no controller exists yet.
    /// </summary>
    private void OnEnable()
    {
        if (LineVsBlocksPlayerController.instance && LineVsBlocksPlayerController.instance.isInRocketMode)
        {
            EnableRocketMode();
        }
    }

    private void Awake()
    {
        _transform = transform;
        // The rocket overlay starts hidden; only EnableRocketMode turns it on.
        spriteRendererRocketMode.enabled = false;
        RegisterEvents();
    }

    private void Start()
    {
        spriteRenderer.sprite = PurchaseManager.GetSelectedItemSprite();
        spriteRendererRocketMode.sprite = PurchaseManager.GetSelectedItemSprite();

        if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL)
        {
            if (!isHead)
            {
                spriteRenderer.color = normalColorBody;
            }
            else
            {
                spriteRenderer.color = normalColorHead;
            }
        }

        // This block decides the final tint: hard levels use the current color-switch color, and
        // every other level uses grey for the head and white for the body.
        if (LevelManager.IsInHardLevel)
        {
            spriteRenderer.color = ColorManager.colorSwitchColors[LineVsBlocksColorSwitchManager.currentColorIndex];
        }
        else
        {
            if (!isHead)
            {
                spriteRenderer.color = normalColorBody;
            }
            else
            {
                spriteRenderer.color = normalColorHead;
            }
        }
    }

    private void OnDestroy()
    {
        DeRegisterEvents();
    }

    void EnableRocketMode()
    {
        // Killing the old sequence fires its OnKill, which hides the overlay, so the renderer must
        // be re-enabled after this call, not before.
        rocketModeSequence.Kill(false);
        spriteRendererRocketMode.enabled = true;
        rocketModeSequence = DOTween.Sequence();
        // Four 0.2 second steps, each toward a color fetched now, loop forever with SetLoops(-1),
        // giving a 0.8 second cycle until the sequence is killed.
        rocketModeSequence.Append(spriteRendererRocketMode.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.Append(spriteRendererRocketMode.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.Append(spriteRendererRocketMode.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.Append(spriteRendererRocketMode.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
        rocketModeSequence.SetLoops(-1);
        // Whichever call kills the sequence, DisableRocketMode or a restart here, the overlay ends
        // hidden.
        rocketModeSequence.OnKill(() =>
        {
            spriteRendererRocketMode.enabled = false;
        });
    }
    
    void DisableRocketMode()
    {
        rocketModeSequence.Kill(false);
    }

    /// <summary>
    /// Level start handler: snaps to the color-switch color with no tween, and only on hard levels.
    /// </summary>
    void SetSegmentColor(LevelInfo levelInfo)
    {
        if (LevelManager.IsInHardLevel)
        {
            spriteRenderer.color = ColorManager.colorSwitchColors[LineVsBlocksColorSwitchManager.currentColorIndex];
        }
    }
    
    /// <summary>
    /// Color-switch obstacle handler: fades to the new color over 0.25 seconds, again only on hard
    /// levels.
    /// </summary>
    void SetSegmentColor()
    {
        if (LevelManager.IsInHardLevel)
        {
            spriteRenderer.DOColor(ColorManager.colorSwitchColors[LineVsBlocksColorSwitchManager.currentColorIndex],
                0.25f);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the head reacts to a circle obstacle, so one circle is handled once even if several
        // segments overlap it.
        if (collision.gameObject.layer == LineVsBlocksLayers.Instance.circleLayer)
        {
            if (_transform == LineVsBlocksPlayerController.instance.snake.head)
            {
                SoundManager.PlaySound(SoundManager.Instance.sound_hit);
                VibrationManager.TriggerVibration(HapticTypes.LightImpact);
                var circle = collision.gameObject.GetComponent<LineVsBlocksCircleObstacle>();
                // On hard levels a circle whose colorIndex matches the current color advances the
                // color; any mismatch ends the game.
                if (LevelManager.IsInHardLevel)
                {
                    if (circle.colorIndex == LineVsBlocksColorSwitchManager.currentColorIndex)
                    {
                        LineVsBlocksColorSwitchManager.SwitchToNextColor();
                    }
                    else
                    {
                        LineVsBlocksPlayerController.instance.DoGameOver(false, 1, true);
                    }
                }

                // A color-change circle then overrides whatever SwitchToNextColor chose, and the
                // event retints every subscribed segment.
                if (LevelManager.IsInHardLevel && circle.isSetAsColorChangeObstacle)
                {
                    LineVsBlocksColorSwitchManager.currentColorIndex = circle.specialColorIndex;
                    LineVsBlocksEvents.OnColorSwitchObstacleHit.Invoke();
                }

                // The line shrinks by the circle's number, one Remove call per segment; a
                // deduction of zero removes nothing.
                for (int i = 0; i < circle.noOfSegmentsToDeduct; i++)
                {
                    LineVsBlocksPlayerController.instance.Remove(gameObject);
                }

                LineVsBlocksCameraFollow.Instance.ToggleChangeRotation();
                LineVsBlocksPlayerController.instance.DisableShowWarning();
                circle.DestroyCircle();
                // In rocket mode each circle hit counts toward maxHitToDisableRocketMode; with a
                // limit of 3, the third hit turns rocket mode off.
                if (LineVsBlocksPlayerController.instance.isInRocketMode)
                {
                    LineVsBlocksPlayerController.instance.currentHitInRocketMode++;
                    if (LineVsBlocksPlayerController.instance.currentHitInRocketMode >=
                        LineVsBlocksPlayerController.instance.maxHitToDisableRocketMode)
                    {
                        LineVsBlocksPlayerController.instance.DisableRocketMode();
                    }
                }
            }
        }
        else if (collision.gameObject.layer == LineVsBlocksLayers.Instance.segmentBallLayer)
        {
            if (LineVsBlocksPlayerController.instance.snake.head == gameObject.transform)
            {
                SoundManager.PlaySound(SoundManager.Instance.sound_point_collect);
                var ball = collision.gameObject.GetComponent<LineVsBlocksBallView>();
                ball.ShowEffect();
                // The ball's point value is read once, and the line grows by one segment per
                // point.
                for (int i = 0, totalPoints = ball.point; i < totalPoints; i++)
                {
                    LineVsBlocksPlayerController.instance.Add();
                }
            }
        }
        else if (collision.gameObject.layer == LineVsBlocksLayers.Instance.barLayer)
        {
            // On easy levels any segment touching a bar ends the game, not just the head; on other
            // levels the head bounces the line back to the side.
            if (LevelManager.IsInEasyLevel)
            {
                collision.gameObject.GetComponent<LineVsBlocksBarView>().DoBlink();
                LineVsBlocksPlayerController.instance.DoGameOver(false, 1, true);
            }
            else
            {
                if (LineVsBlocksPlayerController.instance.snake.head == gameObject.transform)
                {
                    var bar = collision.gameObject.GetComponent<LineVsBlocksBarView>();
                    bar.DoHit();
                    LineVsBlocksPlayerController.instance.ReturnToSide();
                }
            }
        }
        else if (collision.gameObject.layer == LineVsBlocksLayers.Instance.starLayer)
        {
            if (LineVsBlocksPlayerController.instance.snake.head == gameObject.transform)
            {
                var star = collision.gameObject.GetComponent<LineVsBlocksStarView>();
                star.ShowEffect();
                CurrencyManager.UpdateCurrency(1);
            }
        }
        else if (collision.gameObject.layer == LineVsBlocksLayers.Instance.rocketModeLayer)
        {
            if (LineVsBlocksPlayerController.instance.snake.head == gameObject.transform)
            {
                // The pickup is flagged inactive on its parent platform and hidden before rocket
                // mode starts, and the platform manager's rocket count drops by one.
                collision.gameObject.transform.parent.GetComponent<LineVsBlocksPlatformView>()
                    .isRocketObjectActive = false;
                collision.gameObject.SetActive(false);
                LineVsBlocksPlayerController.instance.EnableRocketMode();
                LineVsBlocksPlatformManager.Instance.currentRocketMode--;
            }
        }
        else if (collision.gameObject.layer == LineVsBlocksLayers.Instance.killerRocketLayer)
        {
            if (LineVsBlocksPlayerController.instance.snake.head == gameObject.transform)
            {
                LineVsBlocksKillerRocket.Instance.ShowDestroyAnimation();
                LineVsBlocksPlayerController.instance.DoGameOver(false, 1, true);
                // The segment count is read after DoGameOver, every segment is removed, and then
                // this head is hidden.
                var noOfSegments = LineVsBlocksPlayerController.instance.snake.currentNoOfSegments;
                for (int i = 0; i < noOfSegments; ++i)
                {
                    LineVsBlocksPlayerController.instance.Remove(gameObject);
                }

                gameObject.SetActive(false);
            }
        }
    }
}
