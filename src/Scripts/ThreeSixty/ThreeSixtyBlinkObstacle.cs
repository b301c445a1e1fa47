/*
 * Makes an obstacle fade and then blink out after a delay, with obstacles switching on one at a
 * time as the player's hit count grows. Update counts down a start delay, gates activation through
 * the static activeNowCount shared by all instances, and lowers a currentColor timer that starts a
 * color tween and then the Flicker coroutine. ResetBlink restores the obstacle and pushes the
 * timer back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace ThreeSixty
{
    public class ThreeSixtyBlinkObstacle : MonoBehaviour
    {
        public ThreeSixtyObstacle obstacle;

        private float currentColor = 1.2f;
        private Tween myColorTo;
        private int scoreInterval = 1;
        private float duration;
        private bool coroutineStart;
        private IEnumerator flicker;
        private float startDelay;
        /// <summary>
        /// Shared by every blink obstacle; each Start sets it back to zero.
        /// </summary>
        public static int activeNowCount = 0;
        private bool isActive;

        private Color fromColor;
        private Color finalColor;

        public bool isObstacleDead = false;

        private float collisionInterval = 0.1f;

        private void Reset()
        {
            obstacle = GetComponent<ThreeSixtyObstacle>();
        }

        private void Start()
        {
            fromColor = ThreeSixtyObstacleManager.Instance.blinkObstacleColor;
            finalColor = ThreeSixtyReferences.Instance.finalColor;
            currentColor = 1.2f;
            collisionInterval = 0;
            activeNowCount = 0;
            duration = 0.2f;
            obstacle.obstacleSpriteRenderer.color = fromColor;
            obstacle.obstacleSpriteRenderer.enabled = true;
            // The int overload gives 2 to 5, and Update subtracts four times the frame time, so
            // the wait is 0.5 to 1.25 seconds of play.
            startDelay = Random.Range(2, 6);
            myColorTo = null;
            isObstacleDead = false;
        }

        private void Update()
        {
            if (!ThreeSixtyPlayer.Instance.isPlayed) return;
            startDelay -= Time.deltaTime * 4;
            if (startDelay > 0) return;
            collisionInterval -= Time.deltaTime;

            // An obstacle activates only when activeNowCount equals hitCount; with hitCount 0 the
            // first to check activates and raises the count to 1, so the next waits for another
            // hit.
            if (!isActive && activeNowCount == ThreeSixtyPlayer.Instance.hitCount / scoreInterval)
            {
                isActive = true;
                activeNowCount++;
            }

            if (!isActive) return;

            // currentColor falls 0.2 per second: from 1.2 it passes 1.1 after 0.5 seconds,
            // starting the 3 second tween to finalColor, and passes 0.4 after 4 seconds, starting
            // the flicker.
            currentColor -= duration * Time.deltaTime;

            if (currentColor < 1.1f && myColorTo == null) myColorTo = obstacle.obstacleSpriteRenderer.DOColor(finalColor, 3);

            if (currentColor < 0.4f)
            {
                if (!coroutineStart)
                {
                    flicker = Flicker();
                    StartCoroutine(flicker);
                }

                coroutineStart = true;
            }

            if (currentColor <= 0)
                currentColor = 0;
        }

        private IEnumerator Flicker()
        {
            for (var i = 0; i < 26; i++)
            {
                if (i % 2 == 0) obstacle.obstacleSpriteRenderer.enabled = false;
                else obstacle.obstacleSpriteRenderer.enabled = true;
                // Integer division gives 0.13 seconds for steps 0 to 9, 0.08 for 10 to 19 and 0.03
                // for 20 to 25, about 2.28 seconds in all; even steps hide the sprite.
                yield return new WaitForSeconds(0.13f - (i / 10) * 0.05f);
            }

            obstacle.obstacleSpriteRenderer.enabled = false;

            isObstacleDead = true;
        }

        public void ResetBlink()
        {
            // collisionInterval is set to 0.2 below and counted down in Update, so repeated calls
            // within that window are ignored.
            if (collisionInterval > 0)
                return;

            duration = 0.2f;
            // The timer restarts at 1.4 to 2.2, so the next flicker begins 5 to 9 seconds later.
            currentColor = 1.2f + Random.Range(0.2f, 1);
            collisionInterval = 0.2f;
            coroutineStart = false;
            if (flicker != null) StopCoroutine(flicker);


            obstacle.obstacleSpriteRenderer.enabled = true;
            obstacle.obstacleSpriteRenderer.DOColor(fromColor, 0.25f);

            if (myColorTo != null)
            {
                myColorTo.Kill(false);
                myColorTo = null;
            }
        }
    }
}
