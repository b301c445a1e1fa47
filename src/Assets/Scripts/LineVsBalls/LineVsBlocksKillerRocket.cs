using UnityEngine;

public class LineVsBlocksKillerRocket : MonoBehaviour
{
    public static LineVsBlocksKillerRocket Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void ShowDestroyAnimation()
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
