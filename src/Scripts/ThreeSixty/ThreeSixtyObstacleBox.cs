/*
 * Swaps which obstacle arrangement surrounds the circle: normal levels cycle through obstacleSet,
 * medium levels use blinkSet, and a met level target brings in levelFinishSet. Show places a set
 * at once, while Change slides the current sets out through HideAll and only then, in its
 * callback, slides the next one in. Positions are local, with x 2.5 shown and x 3 hidden.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace ThreeSixty
{
    public class ThreeSixtyObstacleBox : MonoBehaviour
    {
        public ThreeSixtyObstacleSet[] obstacleSet;
        public Transform blinkSet;
        public Transform levelFinishSet;

        private int obstacleSetLength;
        private int randIndex;
        private Vector3 obstacleSetShownLocalPosition = new Vector3(2.5f, 0, 0);
        private Vector3 obstacleSetHiddenLocalPosition = new Vector3(3f, 0, 0);

        private void Awake()
        {
            obstacleSetLength = obstacleSet.Length;
            // The int overload picks an index from 0 to obstacleSetLength - 1, so each box starts
            // on a random arrangement.
            randIndex = Random.Range(0, obstacleSetLength);
            blinkSet.gameObject.SetActive(false);
            levelFinishSet.gameObject.SetActive(false);
        }

        public void Show()
        {
            int i;
            Transform tempSet;
            for (i = 0; i < obstacleSetLength; i++)
            {
                tempSet = obstacleSet[i].transform;
                tempSet.localPosition = obstacleSetHiddenLocalPosition;
                tempSet.gameObject.SetActive(false);
            }

            Transform shownSet;
            if (LevelManager.IsInMediumLevel) shownSet = blinkSet;
            else shownSet = obstacleSet[randIndex].transform;

            shownSet.transform.localPosition = obstacleSetShownLocalPosition;
            shownSet.gameObject.SetActive(true);
        }

        public void Change()
        {
            randIndex++;
            // The index wraps around, so with three sets it goes 0, 1, 2, 0.
            if (randIndex >= obstacleSetLength) randIndex = 0;


            HideAll(isDone =>
            {
                Transform shownSet;
                if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL &&
                    ThreeSixtyLevelManager.isLevelTergetMet)
                {
                    shownSet = levelFinishSet;
                    shownSet.gameObject.SetActive(true);
                    // The level-finish set disables the circle's collider so it can no longer be
                    // hit.
                    ThreeSixtyCircleController.Instance.circleCollider.enabled = false;
                }
                else if (LevelManager.IsInMediumLevel)
                {
                    // The blink set is not reactivated here; it stays active from Show, and only
                    // the slide below applies.
                    shownSet = blinkSet;
                }
                else
                {
                    shownSet = obstacleSet[randIndex].transform;
                    shownSet.gameObject.SetActive(true);
                    shownSet.GetComponent<ThreeSixtyObstacleSet>().SetValue();
                }

                shownSet.DOLocalMove(obstacleSetShownLocalPosition, 0.2f);
            });
        }

        private void HideAll(Action<bool> onHidden)
        {
            // In level mode on medium levels the blink set stays in place until the target is met,
            // and the callback runs at once.
            if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL && LevelManager.IsInMediumLevel)
            {
                if (!ThreeSixtyLevelManager.isLevelTergetMet)
                {
                    onHidden.Invoke(true);
                }
                else
                {
                    blinkSet.DOLocalMove(obstacleSetHiddenLocalPosition, 0.2f)
                        .OnComplete(() =>
                        {
                            blinkSet.gameObject.SetActive(false);
                            onHidden.Invoke(true);
                        });
                }
            }
            else
            {
                Sequence mySequence = DOTween.Sequence();

                for (var i = 0; i < obstacleSetLength; i++)
                {
                    // go is a fresh local on each iteration, so each OnComplete deactivates its
                    // own set.
                    var go = obstacleSet[i].gameObject;

                    // Join runs every slide at the same time, so the sequence callback fires once,
                    // after all have finished in about 0.2 seconds.
                    mySequence.Join(
                        obstacleSet[i].transform.DOLocalMove(obstacleSetHiddenLocalPosition, 0.2f)
                            .OnComplete(() => { go.SetActive(false); }));
                }

                mySequence.OnComplete(() => { onHidden.Invoke(true); });
            }
        }
    }
}
