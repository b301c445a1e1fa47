/*
 * Sets up each level when GameEvents.OnLevelStart fires. It uses the 1-based level number to index
 * the easy, medium or hard array, passes that entry's shape to ThreeSixtyManager.ActiveShape, and
 * shows the score as "score/target". Only easy levels swap the spike set, destroying the previous
 * instance first. Later score events refresh the text and set the static isLevelTergetMet flag,
 * which ThreeSixtyPlayer reads so that the dead border stops killing.
 */
using UnityEngine;

namespace ThreeSixty {

	public class ThreeSixtyLevelManager : MonoBehaviour {

		public static ThreeSixtyLevelManager Instance;

		public ThreeSixtyLevel[] easyLevels;
		public ThreeSixtyLevel[] mediumLevels;
		public ThreeSixtyLevel[] hardLevels;
		public GameObject[] spikeSets;
		public Transform spikeParent;
		public GameObject levelFinishParticle;
		private int currentLevelTargetScore;
		private GameScoreInfo gameScoreInfo;
		private GameObject currentSpikeSet;
		public static bool isLevelTergetMet;
		private int currentLevelScore;


		private void Awake( ) {
			if (Instance == null) {
				Instance = this;
			}
		}

		private void OnEnable( ) {
			GameEvents.OnLevelStart += OnLevelStart;
			GameEvents.OnScoreIncreased += OnScoreUpdated;
		}

		private void OnDisable( ) {
			GameEvents.OnLevelStart -= OnLevelStart;
			GameEvents.OnScoreIncreased -= OnScoreUpdated;
		}

		private void Start( ) {
			gameScoreInfo = InternalViewManager.Instance.gamePlayView.gameScoreInfoRect.GetComponent<GameScoreInfo>();
			// The flag is static, so it is cleared on Start rather than left over from an earlier
			// scene.
			isLevelTergetMet = false;
		}

		void OnLevelStart(LevelInfo levelInfo) {
			// Level 1 reads index 0, so every array indexed here needs at least levelNumber
			// entries or the lookup throws.
			int currentIndexNo = levelInfo.levelNumber - 1;
			switch (levelInfo.levelType) {
				case LevelType.Easy: {
					// The old spike set is destroyed before the next is created, so only one is
					// ever parented under spikeParent.
					if (currentSpikeSet) {
						Destroy(currentSpikeSet);
					}
					currentSpikeSet = Instantiate(spikeSets[currentIndexNo], spikeParent);
					currentSpikeSet.transform.position = PV.V_0_0_0;
					currentSpikeSet.transform.eulerAngles = PV.V_0_0_0;
					currentSpikeSet.transform.localScale = PV.V_1_1_1;
					SetScore(easyLevels[currentIndexNo]);
					ThreeSixtyManager.Instance.ActiveShape(easyLevels[currentIndexNo].shapeType);
					break;
				}
				case LevelType.Medium: {
					SetScore(mediumLevels[currentIndexNo]);
					ThreeSixtyManager.Instance.ActiveShape(mediumLevels[currentIndexNo].shapeType);
					break;
				}
				case LevelType.Hard: {
					SetScore(hardLevels[currentIndexNo]);
					ThreeSixtyManager.Instance.ActiveShape(hardLevels[currentIndexNo].shapeType);
					break;
				}
			}
		}

		void SetScore(ThreeSixtyLevel threeSixtyLevel) {
			gameScoreInfo.isToDisableScoreAutoUpdate = true;
			currentLevelTargetScore = threeSixtyLevel.targetScore;
			gameScoreInfo.score.text = ScoreManager.Score + "/" + currentLevelTargetScore.ToString();
		}

		void OnScoreUpdated( ) {
			if (!LevelManager.IsInLevel) {
				return;
			}
			currentLevelScore = ScoreManager.Score;
			// Clamps the shown value: with a target of 20 and a score of 23 the text reads 20/20.
			// The flag is not cleared again until Start.
			if (currentLevelScore >= currentLevelTargetScore) {
				currentLevelScore = currentLevelTargetScore;
				isLevelTergetMet = true;
			}
			gameScoreInfo.score.text = currentLevelScore + "/" + currentLevelTargetScore.ToString();
		}
	}
}
