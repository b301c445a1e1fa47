/*
 * Holds a circle obstacle's data fields. When the circle is destroyed, it plays a white burst from
 * the platform manager's particle pool at its position, then hides itself. PlayDestroyParticle is
 * static so the killer rocket can share it.
 */
using TMPro;
using UnityEngine;

public class LineVsBlocksCircleObstacle : MonoBehaviour
{
    public int colorIndex;
    public SpriteRenderer spriteRenderer;
    public TextMeshPro noOfDeductedSegments;
    public int noOfSegmentsToDeduct;

    public bool isLowerNumberedObstacle;

    public bool isSetAsColorChangeObstacle;
    public int specialColorIndex;

    public void DestroyCircle()
    {
        PlayDestroyParticle(transform);

        gameObject.SetActive(false);
    }

    // The white burst from the mode's particle pool where a circle, or the killer rocket, is destroyed
    public static void PlayDestroyParticle(Transform at)
    {
        GameObject go = LineVsBlocksPlatformManager.Instance.particlePooler.PoolFirstPrefab();
        go.transform.position = at.position;
        // MainModule is a struct that writes through to its particle system, so setting startColor
        // on this copy takes effect.
        ParticleSystem.MainModule mainModule = go.GetComponent<ParticleSystem>().main;
        mainModule.startColor = Color.white;
        go.SetActive(true);
        go.GetComponent<ParticleSystem>().Play();
    }
}
