/*
 * On enable, sets the spike set's x by level number: 7.6 for levels 1–4, 7.5 for 5–8, 7.4 for
 * 9–12, with y fixed at 3.32.
 */
using UnityEngine;

public class DipDopStairPlatformRightSpikeSetPosition : MonoBehaviour
{
    public GameObject spikeSet;

    private void OnEnable()
    {
        // Any other level number leaves the position unchanged.
        if(LevelManager.CurrentLevelNumber >= 1 && LevelManager.CurrentLevelNumber <= 4)
        {
            spikeSet.transform.localPosition = new Vector3(7.6f , 3.32f , 0);
        }
        else if(LevelManager.CurrentLevelNumber >= 5 && LevelManager.CurrentLevelNumber <= 8)
        {
            spikeSet.transform.localPosition = new Vector3(7.5f , 3.32f , 0);
        }
        else if(LevelManager.CurrentLevelNumber >= 9 && LevelManager.CurrentLevelNumber <= 12)
        {
            spikeSet.transform.localPosition = new Vector3(7.4f, 3.32f, 0);
        }
    }
}
