/*
 * Runs a bar obstacle that the ball hits. Reduce settles the hit: outside hard levels it takes the
 * player's segments, adds the score and tints the bar as disabled, or destroys the player when
 * they cannot pay. Hit only plays a squash animation and a particle burst at the contact point.
 * DestroyCircle bursts white particles and deactivates the obstacle.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;


public class DipDopBarObstacle : MonoBehaviour
{
    public DipDopBarObstacleType barObstacleType;
    public SpriteRenderer[] spriteRenderers;
    public TextMeshPro noOfDeductedSegments;
    public int noOfSegmentsToDeduct;

    public GameObject bar;

    /// <summary>
    /// Called when the ball hit the bar obstacle.
    /// If the ball has more segments than the deducted points, deducts the point and score.
    /// If the ball has no more segments than the deducted points, then the bar will destroy that ball.
    /// </summary>
    public void Reduce()
    {
        // A zero count means the bar was already paid or has no cost, so later hits do nothing.
        if (noOfSegmentsToDeduct == 0) return;

        // On hard levels the bar is only tinted: no segments are taken, no score is added and the
        // count stays as it is.
        if (LevelManager.IsInHardLevel)
        {
            spriteRenderers[0].DOColor(DipDopPlatformController.Instance.disableColor, 0.2f);
            spriteRenderers[1].DOColor(DipDopPlatformController.Instance.disableColor, 0.2f);
            spriteRenderers[2].DOColor(DipDopPlatformController.Instance.disableColor, 0.2f);
        }
        else
        { 
            // The test is strictly greater: with 6 segments against a cost of 5 the player keeps
            // 1, but with exactly 5 the player is destroyed. Rocket mode always passes.
            if (DipDopPlayerController.instance.currentNoOfSegments > noOfSegmentsToDeduct || DipDopPlayerController.instance.isInRocketMode)
            {
                if (!DipDopPlayerController.instance.isInRocketMode)
                {
                    DipDopPlayerController.instance.Remove(noOfSegmentsToDeduct);
                }
                ScoreManager.UpdateScore(noOfSegmentsToDeduct);

                spriteRenderers[0].DOColor(DipDopPlatformController.Instance.disableColor, 0.2f);
                spriteRenderers[1].DOColor(DipDopPlatformController.Instance.disableColor, 0.2f);
                spriteRenderers[2].DOColor(DipDopPlatformController.Instance.disableColor, 0.2f);

                // Setting the count to zero makes the early return above skip any further hit on
                // this bar.
                noOfDeductedSegments.text = "0";
                noOfSegmentsToDeduct = 0;
            }
            else
            {
                DipDopPlayerController.instance.DestroyPlayer(false);
            }
        }
    }

    public void DestroyCircle()
    {
        GameObject go = LineVsBlocksPlatformManager.Instance.particlePooler.PoolFirstPrefab();
        go.transform.position = transform.position;
        ParticleSystem.MainModule mainModule = go.GetComponent<ParticleSystem>().main;
        mainModule.startColor = Color.white;
        go.SetActive(true);
        go.GetComponent<ParticleSystem>().Play();

        gameObject.SetActive(false);
    }

    public void Hit(Vector3 position)
    {
        // The bar dips 0.062 down and squashes for 0.1 s, then tweens back over another 0.1 s.
        bar.transform.DOLocalMoveY(-0.062f, 0.1f).OnComplete(() => {
            bar.transform.DOLocalMoveY(0, 0.1f);
        });

        bar.transform.DOScale(new Vector3(1.1f, 0.9f, 0), 0.1f).OnComplete(() => {
            bar.transform.DOScale(PV.V_1_1_1, 0.1f);
        });

        GameObject go = DipDopPlatformController.Instance.particlePooler.PoolFirstPrefab();
        go.transform.position = position;
        go.transform.rotation = DipDopPlatformController.Instance.particlePooler.firstPrefab.transform.rotation;
        ParticleSystem.MainModule mainModule = go.GetComponent<ParticleSystem>().main;
        // The burst uses the first renderer's current color, which may already be partly tinted if
        // Reduce has run.
        mainModule.startColor = spriteRenderers[0].color;
        go.SetActive(true);
        go.GetComponent<ParticleSystem>().Play();
    }
}
