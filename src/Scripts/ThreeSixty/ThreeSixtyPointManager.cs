/*
 * Keeps up to four collectables at the spawn points in pointTransforms. While gameplay runs and
 * fewer than four are active, each frame pulls one from a pool in priority order: a rocket, then a
 * star (at most one at a time), then a point outside medium and hard levels while the player
 * lives. ActivePoint takes a random free spawn point off the free list, and each Deactive method
 * puts it back and lowers the counters, so every spawn and removal must stay paired.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ThreeSixty {

	public class ThreeSixtyPointManager : MonoBehaviour {

		public static ThreeSixtyPointManager Instance;

		public ObjectPooler pointPool;
		public ObjectPooler starPool;
		public ObjectPooler rocketPool;
		private int maxCollectable = 4;
		private int currentCollectable;
		private int maxStar = 1;
		private int currentStar;
		public Transform[] pointTransforms;
		public List<Transform> activeCollectableList = new List<Transform>();

		private void Awake() {
			if (Instance == null) {
				Instance = this;
			}
		}

		private void Start() {
			for (int i = 0; i < pointTransforms.Length; i++) {
				activeCollectableList.Add(pointTransforms[i]);
			}
		}

		void Update() {
			if (!GlobalData.isInGamePlay || GlobalData.isInGameOver) {
				return;
			}
			// Spawns at most one collectable per frame.
			if (IsToActiveCollectable()) {
				GameObject collectable = null;
				if (ThreeSixtyRocketManager.Instance.IsToShowRocketMode()) {
					collectable = rocketPool.PoolFirstPrefab();
				}
				else if (IsToActiveStar()) {
					collectable = starPool.PoolFirstPrefab();
				}
				else if (!LevelManager.IsInHardLevel && !LevelManager.IsInMediumLevel && !ThreeSixtyPlayer.Instance.isDead) {
					collectable = pointPool.PoolFirstPrefab();
				}
				if (collectable != null) {
					ActivePoint(collectable);
				}
			}
		}

		bool IsToActiveCollectable() {
			return currentCollectable < maxCollectable;
		}

		bool IsToActiveStar( ) {
			return currentStar < maxStar;
		}

		public void ActivePoint(GameObject collectable) {
			// An empty free list would make the index lookup throw. With fewer than four
			// collectables active, four or more spawn points leave at least one free.
			int index = Random.Range(0, activeCollectableList.Count);
			Transform activeTransform = activeCollectableList[index];
			collectable.transform.position = activeTransform.position;
			ThreeSixtyPoint point = collectable.GetComponent<ThreeSixtyPoint>();
			ThreeSixtyStar star = collectable.GetComponent<ThreeSixtyStar>();
			ThreeSixtyRocket rocket = collectable.GetComponent<ThreeSixtyRocket>();
			if (point != null) {
				point.pointTransform = activeTransform;
				point.pointSpriteRenderer.color = ColorManager.GetRandomGamePlayElementColor();
			}
			else if (rocket != null) {
				rocket.rocketTransform = activeTransform;
				// Rockets and stars bump their own counters here; points count only toward
				// currentCollectable.
				ThreeSixtyRocketManager.Instance.currentRocketMode++;
			}
			else if (star != null) {
				currentStar++;
				star.starTransform = activeTransform;
				star.boxCollider2D.enabled = true;
			}
			activeCollectableList.Remove(activeTransform);
			collectable.SetActive(true);
			currentCollectable++;
		}

		public void DeactivePoint(ThreeSixtyPoint point) {
			if (point != null) {
				currentCollectable--;
				point.ShowEffect();
				activeCollectableList.Add(point.pointTransform);
			}
		}

		public void DeactiveStar(ThreeSixtyStar star) {
			if (star != null) {
				currentCollectable--;
				currentStar--;
				star.ShowEffect();
				activeCollectableList.Add(star.starTransform);
			}
		}

		public void DeactiveRocket(ThreeSixtyRocket rocket) {
			if (rocket != null) {
				currentCollectable--;
				ThreeSixtyRocketManager.Instance.currentRocketMode--;
				rocket.gameObject.SetActive(false);
				activeCollectableList.Add(rocket.rocketTransform);
			}
		}
	}
}
