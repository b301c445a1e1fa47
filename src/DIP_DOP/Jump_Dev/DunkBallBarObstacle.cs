using TMPro;
using UnityEngine;

public class DunkBallBarObstacle : MonoBehaviour
{
    public SpriteRenderer[] spriteRenderers;

    public int noOfSegmentsToDeduct;

    public TextMeshPro[] noOfDeductedSegments;

    /// <summary>
    /// Called when the ball hit the bar obstacle.
    /// If the ball has more segments than the deducted points (or is in rocket mode), deducts the points (Remove also scores them).
    /// Otherwise the bar destroys the ball.
    /// </summary>
    public void Reduce()
    {
        // The comparison is strict. With 4 segments, a bar of 4 destroys the ball, while a bar of
        // 3 leaves 1.
        if (DunkBallPlayerController.Instance.currentNoOfSegments > noOfSegmentsToDeduct || DunkBallPlayerController.Instance.isInRocketMode)
        {
            DunkBallPlayerController.Instance.Remove(noOfSegmentsToDeduct);
        }
        else
        {
            DunkBallPlayerController.Instance.DestroyPlayer();
        }
    }

    /// <summary>
    /// Plays a pooled particle at the hit point in the bar's colour. spriteRenderers needs at least
    /// one entry.
    /// </summary>
    public void Hit(Vector3 position)
    {
        GameObject go = DUnkBallPlatformController.Instance.particlePool.PoolFirstPrefab();
        go.transform.position = position;
        ParticleSystem.MainModule mainModule = go.GetComponent<ParticleSystem>().main;
        mainModule.startColor = spriteRenderers[0].color;
        go.SetActive(true);
        go.GetComponent<ParticleSystem>().Play();
    }
}
