/*
 * Keeps the first instance statically; destroying it plays the shared white burst at its position
 * and hides it.
 */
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
        LineVsBlocksCircleObstacle.PlayDestroyParticle(transform);

        gameObject.SetActive(false);
    }
}
