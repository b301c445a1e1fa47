/*
 * Sorts the player's 2D trigger contacts by the other object's layer. Balls add their point value
 * to the player and play a sound, stars are collected, and spikes end the run as a failure. The
 * finish line triggers the level's auto-jump and a successful end, and rocket pickups start rocket
 * mode.
 */
using UnityEngine;

public class DipDopPlayerCollider : MonoBehaviour
{
    bool isCalledDestroyPlayer;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == DipDopLayers.Instance.playerBallLayer)
        {
            collision.gameObject.GetComponent<DipDopBallView>().ShowEffect();

            int point = collision.gameObject.GetComponent<DipDopBallView>().point;
            DipDopPlayerController.instance.Add(point);
            SoundManager.PlaySound(SoundManager.Instance.sound_point_collect);
        }

        if (collision.gameObject.layer == DipDopLayers.Instance.star)
        {
            collision.gameObject.GetComponent<DipDopStarView>().CollectStar();
        }

        if (collision.gameObject.layer == DipDopLayers.Instance.spike)
        {
            DipDopPlayerController.instance.DestroyPlayer(false);
        }

        if (collision.gameObject.layer == DipDopLayers.Instance.finishLine)
        {
            if (LevelManager.IsInEasyLevel)
            {
                DipDopPlayerController.instance.springJump.DoAutoJump();
            }

            else if (LevelManager.IsInMediumLevel || LevelManager.IsInHardLevel)
            {
                DipDopPlayerController.instance.AutoJump();
            }

            // The flag is never reset, so the successful end is requested at most once for this
            // component's lifetime, even if the finish trigger fires again.
            if (!isCalledDestroyPlayer)
            {
                isCalledDestroyPlayer = true;

                DipDopPlayerController.instance.DestroyPlayer(true);
            }
        }

        if (collision.gameObject.layer == DipDopLayers.Instance.rocketMode)
        {
            DipDopPlayerController.instance.EnableRocketMode();
            collision.gameObject.SetActive(false);
            // The pickup must be a direct child of a DipDopPlatformView. Clearing its flag stops
            // that platform's OnDisable from decrementing the shared count again.
            collision.gameObject.transform.parent.GetComponent<DipDopPlatformView>().isRocketObjectActive = false;
            DipDopPlatformController.Instance.currentRocketMode--;
        }
    }
}
