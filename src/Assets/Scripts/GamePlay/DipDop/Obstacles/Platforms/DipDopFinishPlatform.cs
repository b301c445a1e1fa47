/*
 * On enable, offsets the finish platform's components by difficulty: raised 0.388 for easy,
 * centered for medium, shifted 0.14 right for hard, checked in that order.
 */
using UnityEngine;

public class DipDopFinishPlatform : MonoBehaviour
{
    public Transform components;

    private void OnEnable()
    {
        if (LevelManager.IsInEasyLevel)
        {
            components.localPosition = new Vector3(0 , 0.388f, 0);
        }
        else if (LevelManager.IsInMediumLevel)
        {
            components.localPosition = new Vector3(0f , 0f , 0);
        }
        else if (LevelManager.IsInHardLevel)
        {
            components.localPosition = new Vector3(0.14f, 0, 0);
        }
        
    }
}
