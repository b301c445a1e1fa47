/*
 * Reacts to each trigger the DunkBall player enters by comparing the other object's layer with the
 * DunkBallLayers values, then acts through shared singletons: DunkBallPlayerController for death,
 * direction, points and rocket mode, DUnkBallPlatformController for pickup bookkeeping, and
 * DunkBallLevelController for gravity, baskets and the finish, with sound and score managers
 * alongside. The layer tests are separate ifs, not an else chain. Pickups follow one pattern: the
 * object is hidden, its slot transform goes back into activeBallList and currentBall drops by one.
 */
using UnityEngine;

public class DunkBallPlayerCollider : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == DunkBallLayers.Instance.spike)
        {
            DunkBallPlayerController.Instance.DestroyPlayer();
        }

        if (collision.gameObject.layer == DunkBallLayers.Instance.barLayer)
        {
            // the new direction: away from the wall that was hit; a second bar of the same wall is ignored
            int side = collision.transform.position.x > transform.position.x ? -1 : 1;
            // Example: with the player at x 0 and a bar at x 2, side is -1, a move to the left;
            // while dir.x is already -1, further contacts with bars on that wall do nothing.
            if (DunkBallPlayerController.Instance.dir.x != side)
            {
                DunkBallBarObstacle barObstacle = collision.gameObject.GetComponent<DunkBallBarObstacle>();
                barObstacle.Hit(transform.position);
                barObstacle.Reduce();
                DunkBallPlayerController.Instance.ToggleDirection(side);

                // GRAVITY levels that shuffle the gravity turn it over at every wall
                if (LevelManager.IsInMediumLevel && DunkBallLevelController.Instance.currentProperty.shuffleGravity)
                {
                    DunkBallLevelController.Instance.ToggleGravity();
                }
            }
        }

        if (collision.gameObject.layer == DunkBallLayers.Instance.playerBallLayer)
        {
            DunkBallBallView ball = collision.gameObject.GetComponent<DunkBallBallView>();
            DunkBallPlayerController.Instance.Add(ball.point);
            SoundManager.PlaySound(SoundManager.Instance.sound_point_collect);

            ball.gameObject.SetActive(false);
            DUnkBallPlatformController.Instance.activeBallList.Add(ball.ballPosition);
            DUnkBallPlatformController.Instance.currentBall--;
        }

        if (collision.gameObject.layer == DunkBallLayers.Instance.starLayer)
        {
            collision.gameObject.GetComponent<DunkBallStar>().CollectStar();
        }

        if (collision.gameObject.layer == DunkBallLayers.Instance.rocketModeLayer)
        {
            DunkBallPlayerController.Instance.EnableRocketMode();

            collision.gameObject.SetActive(false);
            // A rocket pickup also lowers currentRocketMode, on top of the slot bookkeeping it
            // shares with balls and stars.
            DUnkBallPlatformController.Instance.activeBallList.Add(collision.gameObject.GetComponent<DunkBallRocketModeView>().ballPosition);
            DUnkBallPlatformController.Instance.currentBall--;
            DUnkBallPlatformController.Instance.currentRocketMode--;
        }

        if (collision.gameObject.layer == DunkBallLayers.Instance.finishLayer)
        {
            if (!DunkBallPlayerController.Instance.isLevelFinished)
            {
                DunkBallPlayerController.Instance.isLevelFinished = true;
                // Making the body kinematic with zero velocity stops the ball where it crossed;
                // the isLevelFinished flag keeps a second contact from calling LevelOver again.
                DunkBallPlayerController.Instance.playerView.rb.isKinematic = true;
                DunkBallPlayerController.Instance.playerView.rb.velocity = PV.V_0_0_0;

                DunkBallLevelController.Instance.levelCompleteParticle.SetActive(true);
                SoundManager.PlaySound(SoundManager.Instance.sound_complete_challenge);

                LevelManager.LevelOver(true, 2);
            }
        }

        if (collision.gameObject.layer == DunkBallLayers.Instance.basketLayer)
        {
            // a basket scores when the ball drops into it from above
            if (DunkBallPlayerController.Instance.playerView.rb.velocity.y < 0)
            {
                SoundManager.PlaySound(SoundManager.Instance.sound_basketball_success);
                ScoreManager.UpdateScore(1);
                // The label shows the current score over the level's target, for example 3/5.
                InternalViewManager.Instance.gamePlayView.gameScoreInfoRect.GetComponent<GameScoreInfo>().score.text = ScoreManager.Score.ToString() + "/" + DunkBallLevelController.Instance.currentProperty.score;

                // The basket's whole root hierarchy is destroyed, not just the trigger, and the
                // next set is spawned after the index is raised.
                Destroy(collision.transform.root.gameObject);
                DunkBallLevelController.Instance.currentBasketIndex++;
                DunkBallLevelController.Instance.SpawnBasketSet();
            }
            else
            {
                SoundManager.PlaySound(SoundManager.Instance.sound_basketball_hit);
            }
        }
    }
}
