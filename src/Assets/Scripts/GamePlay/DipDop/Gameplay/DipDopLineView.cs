/*
 * Animates a three-part bar and kills the player on contact. While the bar is enabled, each part
 * loops back and forth between a default color and a lighter one. When the player layer touches
 * it, the bar records the player's sprite position, destroys the player, switches to a fast blink
 * toward white and plays a pooled particle burst at that spot. OnDisable stops the loops and
 * restores the default color, so the next enable starts the same way.
 */
using DG.Tweening;
using UnityEngine;

public class DipDopLineView : MonoBehaviour
{
    public SpriteRenderer bar_up;
    public SpriteRenderer bar_middle;
    public SpriteRenderer bar_down;

    private static Color defaultColor = new Color(1, 0, (120/255f), 1);
    private static Color finalColor = Color.white;
    private static Color middleColor = new Color(1, (197 / 255f), (224 / 255f), 1);
    
    /// <summary>
    /// These are seconds per half-cycle: the idle loop takes 0.4 s each way and the hit blink takes
    /// 0.1 s.
    /// </summary>
    private float idleColorLerpTime = 0.4f;
    private float hitColorLerpTime = 0.1f;

    Tween colorTween1;
    Tween colorTween2;
    Tween colorTween3;


    private void Reset()
    {
        bar_up = transform.GetChild(0).GetComponent<SpriteRenderer>();
        bar_middle = transform.GetChild(1).GetComponent<SpriteRenderer>();
        bar_down = transform.GetChild(2).GetComponent<SpriteRenderer>();
    }

    private void Awake()
    {
        bar_up.color = defaultColor;
        bar_middle.color = defaultColor;
        bar_down.color = defaultColor;

    }
    private void OnEnable()
    {
        // A loop count of -1 repeats forever and Yoyo plays back and forth, so these tweens run
        // until OnDisable or DoBlink kills them.
        colorTween1 = bar_up.DOColor(middleColor , idleColorLerpTime).SetDelay(0.1f).SetEase(Ease.Linear).SetLoops(-1 , LoopType.Yoyo);
        colorTween2 = bar_middle.DOColor(middleColor , idleColorLerpTime).SetDelay(0.1f).SetEase(Ease.Linear).SetLoops(-1 , LoopType.Yoyo);
        colorTween3 = bar_down.DOColor(middleColor , idleColorLerpTime).SetDelay(0.1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        
    }
    private void OnDisable()
    {
        colorTween1.Kill();
        colorTween2.Kill();
        colorTween3.Kill();

        bar_up.color = defaultColor;
        bar_middle.color = defaultColor;
        bar_down.color = defaultColor;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == DipDopLayers.Instance.player)
        {
            // The position is read before DestroyPlayer so the burst appears where the player was
            // hit.
            Vector3 positionOfBallOnHit = DipDopPlayerController.instance.playerView.playerSpriteHolder.position;
            DipDopPlayerController.instance.DestroyPlayer(false);      
            DoBlink();
            
            GameObject go = DipDopPlatformController.Instance.particlePooler.PoolFirstPrefab();
            go.transform.position = positionOfBallOnHit;
            // Pooled objects are reset to the prefab's rotation before use.
            go.transform.rotation = DipDopPlatformController.Instance.particlePooler.firstPrefab.transform.rotation;
            ParticleSystem.MainModule mainModule = go.GetComponent<ParticleSystem>().main;
            // The burst takes bar_up's color as DoBlink has just set it.
            mainModule.startColor = bar_up.color;
            go.SetActive(true);
            go.GetComponent<ParticleSystem>().Play();
        }
    }

   public void DoBlink()
    {
        bar_up.color = defaultColor;
        bar_middle.color = defaultColor;
        bar_down.color = defaultColor;

        // The idle loops are killed before new tweens start on the same renderers, so the two sets
        // of tweens do not fight over the color.
        colorTween1.Kill();
        colorTween2.Kill();
        colorTween3.Kill();
        colorTween1 = bar_up.DOColor(finalColor, hitColorLerpTime).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        colorTween2 = bar_middle.DOColor(finalColor, hitColorLerpTime).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        colorTween3 = bar_down.DOColor(finalColor, hitColorLerpTime).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }
}
