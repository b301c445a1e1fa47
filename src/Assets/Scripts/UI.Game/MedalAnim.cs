/*
 * Plays the medal reveal on enable. It resets the medal and ring transforms, picks a sprite by
 * level type, starts the particles, and then chains tweens: the medal grows, the ring bounces away
 * while the medal settles to scale 1, and finally the medal shakes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MedalAnim : MonoBehaviour
{
    [Header("Asset Reference")]
    public Sprite bronzeMedal;
    public Sprite silverMedal;
    public Sprite goldMedal;

    [Header("Medal")]
    public Image medalImage;
    public RectTransform medalRect;
    public RectTransform roundRect;

    public ParticleSystem ps;

    void OnEnable()
    {
        medalRect.anchoredPosition3D = PV.V_0_0_0;
        medalRect.localScale = PV.V_1_1_1 * 2;

        roundRect.localScale = PV.V_1_1_1;


        // Stays null for any level type other than these three, which leaves the image without a
        // sprite.
        Sprite spritToUse = null;
        //Medal type
        if (LevelManager.CurrentLevelType == LevelType.Easy)
            spritToUse = bronzeMedal;
        else if (LevelManager.CurrentLevelType == LevelType.Medium)
            spritToUse = silverMedal;
        else if (LevelManager.CurrentLevelType == LevelType.Hard)
            spritToUse = goldMedal;

        medalImage.sprite = spritToUse;

        ps.gameObject.SetActive(true);
        ps.Play();

        medalRect.DOScale(2.5f, 0.2f).SetDelay(0.1f)
        .OnComplete(
        () =>
        {
            roundRect.DOScale(0, 2f).SetDelay(0.35f).SetEase(Ease.OutBounce);

            medalRect.DOScale(1, 0.25f).SetDelay(0.1f)
            .OnComplete(
            () =>
            {
                // The global flag is cleared as the sound plays, so later reveals stay silent
                // until other code sets it again.
                if (GlobalData.isToPlayLevelSuccessSound)
                {
                    GlobalData.isToPlayLevelSuccessSound = false;
                    SoundManager.PlaySound(SoundManager.Instance.sound_Medal);
                }

                medalRect.DOShakeAnchorPos(1, PV.RIGHT * 2.5f, 10, 90f, false, true);
            });
        });
    }
}
