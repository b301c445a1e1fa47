/*
 * Deactivates the referenced spike object when DisableSpikes is called.
 */
using UnityEngine;

public class DipDopDisableSpike : MonoBehaviour
{
    public GameObject spike;
    
    public void DisableSpikes()
    {
        spike.SetActive(false);
    }
}
