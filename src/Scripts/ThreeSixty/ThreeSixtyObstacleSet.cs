/*
 * Assigns values and colors to the obstacles of one arrangement according to level difficulty.
 * Hard levels split obstacles between the current color and the color-switch color, medium levels
 * clear all numbers, and other levels number each obstacle with how many segments it deducts,
 * mixing a few low numbers among numbers at or above the player's length. Awake caches the count,
 * Start fills the values, and ThreeSixtyObstacleBox calls SetValue again when this set is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ThreeSixty
{
    public class ThreeSixtyObstacleSet : MonoBehaviour
    {
        public ThreeSixtyObstacleBox obstacleBox;
        public ThreeSixtyObstacle[] obstacles;

        [HideInInspector] public int obstaclesLength;
        private List<ThreeSixtyObstacle> obstaclesList = new List<ThreeSixtyObstacle>();

        private void Awake()
        {
            obstaclesLength = obstacles.Length;
        }

        private void Start()
        {
            SetValue();
        }

        private void Update()
        {
            // Every frame each obstacle's text is given the fixed world rotation PV.V_0_0_0,
            // whatever rotation the set itself has.
            for (var i = 0; i < obstaclesLength; i++)
            {
                obstacles[i].textTransform.rotation = Quaternion.Euler(PV.V_0_0_0);
            }
        }

        public void SetValue()
        {
            if (LevelManager.IsInHardLevel)
            {
                int i;
                for (i = 0; i < obstaclesLength; i++)
                {
                    obstacles[i].noOfSegmentsToDeduct = 0;
                    obstacles[i].obstacleText.text = string.Empty;
                    obstacles[i].colorIndex = -1111;
                    obstacles[i].obstacleSpriteRenderer.color = Color.gray;
                }

                obstaclesList.Clear();
                for (i = 0; i < obstaclesLength; i++)
                {
                    obstaclesList.Add(obstacles[i]);
                }

                // The int overload gives half the obstacles up to one fewer than all; with 6
                // obstacles, 3 to 5 take the current color and at least one takes the other.
                var noOfRightAns = Random.Range(obstaclesLength / 2, obstaclesLength);
                var rightColorIndex = ThreeSixtyManager.currentColorIndex;
                var rightColor = ColorManager.colorSwitchColors[ThreeSixtyManager.currentColorIndex];
                for (var i2 = 0; i2 < noOfRightAns; i2++)
                {
                    // Drawing from the list and removing each pick keeps the choices distinct.
                    var randomIndex = Random.Range(0, obstaclesList.Count);
                    var obstacle = obstaclesList[randomIndex];
                    obstacle.colorIndex = rightColorIndex;
                    obstacle.obstacleSpriteRenderer.color = rightColor;
                    obstaclesList.RemoveAt(randomIndex);
                }

                // Every obstacle not picked gets the color-switch index, so none keeps the grey
                // placeholder set above.
                for (var i2 = 0; i2 < obstaclesList.Count; i2++)
                {
                    var obstacle = obstaclesList[i2];
                    obstacle.colorIndex = ColorManager.colorIndexOfColorSwitch;
                    obstacle.obstacleSpriteRenderer.color = ColorManager.GetSequenceColorForColorSwitchMode();
                }
            }
            else if (LevelManager.IsInMediumLevel)
            {
                // Medium levels only clear numbers and the color index; sprite colors are left as
                // they are.
                for (var i = 0; i < obstaclesLength; i++)
                {
                    obstacles[i].noOfSegmentsToDeduct = 0;
                    obstacles[i].obstacleText.text = string.Empty;
                    obstacles[i].colorIndex = -9999;
                }
            }
            else
            {
                obstaclesList.Clear();
                int i;
                for (i = 0; i < obstaclesLength; i++)
                {
                    obstaclesList.Add(obstacles[i]);
                }

                var lowerNumberedObstacle = GetTotalLowerNumberedObstacles();
                // Low numbers run from 1 up to half the player's segments, exclusive; with 10
                // segments that is 1 to 4.
                int min = 1, max = ThreeSixtyPlayer.Instance.currentNoOfSegments / 2;
                int randomIndex;

                // The loop draws 2 or 3 distinct obstacles, so the set needs at least that many.
                for (i = 0; i < lowerNumberedObstacle; i++)
                {
                    randomIndex = Random.Range(0, obstaclesList.Count);
                    var noOfSegmentsToDeduct = Random.Range(min, max);
                    var obstacle = obstaclesList[randomIndex];
                    obstacle.noOfSegmentsToDeduct = noOfSegmentsToDeduct;
                    obstacle.obstacleText.text = noOfSegmentsToDeduct.ToString();
                    obstacle.colorIndex = -9999;
                    obstacle.obstacleSpriteRenderer.color = ColorManager.GetSequenceGamePlayElementColor();
                    obstaclesList.RemoveAt(randomIndex);
                }

                // The rest get the player's segment count up to two more; with 10 segments each
                // shows 10, 11 or 12.
                min = ThreeSixtyPlayer.Instance.currentNoOfSegments;
                max = ThreeSixtyPlayer.Instance.currentNoOfSegments + 3;
                for (i = 0; i < obstaclesList.Count; i++)
                {
                    var noOfSegmentsToDeduct = Random.Range(min, max);
                    var obstacle = obstaclesList[i];
                    obstacle.noOfSegmentsToDeduct = noOfSegmentsToDeduct;
                    obstacle.obstacleText.text = noOfSegmentsToDeduct.ToString();
                    obstacle.colorIndex = -9999;
                    obstacle.obstacleSpriteRenderer.color = ColorManager.GetSequenceGamePlayElementColor();
                }
            }
        }

        private int GetTotalLowerNumberedObstacles()
        {
            // The upper bound is exclusive, so this returns 2 or 3.
            return Random.Range(2, 4);
        }
    }
}
