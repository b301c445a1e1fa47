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

                var noOfRightAns = Random.Range(obstaclesLength / 2, obstaclesLength);
                var rightColorIndex = ThreeSixtyManager.currentColorIndex;
                var rightColor = ColorManager.colorSwitchColors[ThreeSixtyManager.currentColorIndex];
                for (var i2 = 0; i2 < noOfRightAns; i2++)
                {
                    var r = Random.Range(0, obstaclesList.Count);
                    var o = obstaclesList[r];
                    o.colorIndex = rightColorIndex;
                    o.obstacleSpriteRenderer.color = rightColor;
                    obstaclesList.RemoveAt(r);
                }

                for (var i2 = 0; i2 < obstaclesList.Count; i2++)
                {
                    var o = obstaclesList[i2];
                    o.colorIndex = ColorManager.colorIndexOfColorSwitch;
                    o.obstacleSpriteRenderer.color = ColorManager.GetSequenceColorForColorSwitchMode();
                }
            }
            else if (LevelManager.IsInMediumLevel)
            {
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
                int min = 1, max = ThreeSixtyPlayer.Instance.currentNoOfSegments / 2;
                int r;

                for (i = 0; i < lowerNumberedObstacle; i++)
                {
                    r = Random.Range(0, obstaclesList.Count);
                    var rBlock = Random.Range(min, max);
                    var o = obstaclesList[r];
                    o.noOfSegmentsToDeduct = rBlock;
                    o.obstacleText.text = rBlock.ToString();
                    o.colorIndex = -9999;
                    o.obstacleSpriteRenderer.color = ColorManager.GetSequenceGamePlayElementColor();
                    obstaclesList.RemoveAt(r);
                }

                min = ThreeSixtyPlayer.Instance.currentNoOfSegments;
                max = ThreeSixtyPlayer.Instance.currentNoOfSegments + 3;
                for (i = 0; i < obstaclesList.Count; i++)
                {
                    var rBlock = Random.Range(min, max);
                    var o = obstaclesList[i];
                    o.noOfSegmentsToDeduct = rBlock;
                    o.obstacleText.text = rBlock.ToString();
                    o.colorIndex = -9999;
                    o.obstacleSpriteRenderer.color = ColorManager.GetSequenceGamePlayElementColor();
                }
            }
        }

        private int GetTotalLowerNumberedObstacles()
        {
            return Random.Range(2, 4);
        }
    }
}
