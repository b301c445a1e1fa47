/*
 * When a collider on the segment layer first enters the trigger, stops the camera follow, shows
 * the completion particle and calls DoGameOver(true, 2f).
 */
using UnityEngine;

public class LineVsBlocksFinishLine : MonoBehaviour
{
    bool isLevelFinished;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LineVsBlocksLayers.Instance.segmentLayer)
        {
            if (!isLevelFinished)
            {
                // Without this flag, each later segment entering would repeat the finish.
                isLevelFinished = true;

                LineVsBlocksCameraFollow.Instance.isToStopFollowingCam = true;
                LineVsBlocksCameraFollow.Instance.levelCompleteParticle.SetActive(true);
                LineVsBlocksPlayerController.instance.DoGameOver(true, 2f);
            }
        }
    }
}
