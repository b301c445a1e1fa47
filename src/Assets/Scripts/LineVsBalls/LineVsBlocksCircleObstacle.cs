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
        GameObject go = LineVsBlocksPlatformManager.Instance.particlePooler.PoolFirstPrefab();
        go.transform.position = transform.position;
        ParticleSystem.MainModule mainModule = go.GetComponent<ParticleSystem>().main;
        mainModule.startColor = Color.white;
        go.SetActive(true);
        go.GetComponent<ParticleSystem>().Play();

        gameObject.SetActive(false);
    }
}
