/*
 * Owns the four shape objects and the game-over sequence. ActiveShape hides every shape, shows the
 * requested one, and records it in the static shapeType, which ThreeSixtyPlayer reads when adding
 * bounce force. The background stays hidden until GameEvents.OnGamePlay, which in infinite mode
 * also shows the circle. GameOver plays the effects and hands off to GameManager or LevelManager
 * by play type.
 */
using UnityEngine;

namespace ThreeSixty {

	public class ThreeSixtyManager : MonoBehaviour {

		public static ThreeSixtyManager Instance;
		public static ShapeType shapeType;
		public GameObject circle;
		public GameObject pentagon;
		public GameObject hexagon;
		public GameObject heptagon;
		public SpriteRenderer bgSprite;
		public ObjectPooler particlePool;
		public Color[] borderColors;
		public static int currentColorIndex;

		private void OnEnable( ) {
			GameEvents.OnGamePlay += OnGamePlay;
		}

		private void OnDisable( ) {
			GameEvents.OnGamePlay -= OnGamePlay;
		}

		private void Awake() {
			Instance = this;
			bgSprite.gameObject.SetActive(false);
		}

		void OnGamePlay( ) {
			bgSprite.gameObject.SetActive(true);
			if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE) {
				ActiveShape(ShapeType.Circle);
			}
		}

		public void GameOver( ) {
			ThreeSixtyCamera.Instance.ShakeCamera();
			ThreeSixtyCamera.Instance.FlashCamera();
			SoundManager.PlaySound(SoundManager.Instance.sound_gameOver);
			VibrationManager.TriggerVibration(HapticTypes.Failure);
			if (GameManager.GamePlayType == GAMEPLAY_TYPE.INFINITE) {
				GameManager.GameOver(Scenes.Degree360, 1f);
			}
			else if (GameManager.GamePlayType == GAMEPLAY_TYPE.LEVEL) {
				LevelManager.LevelOver(false, 1f);
			}
		}

		public void ActiveShape(ShapeType shapeType) {
			circle.SetActive(false);
			pentagon.SetActive(false);
			hexagon.SetActive(false);
			heptagon.SetActive(false);
			switch (shapeType) {
				case ShapeType.Circle: {
					circle.SetActive(true);
					break;
				}
				case ShapeType.Pentgon: {
					pentagon.SetActive(true);
					// Polygon cases point the controller's collider at the new shape; the circle
					// case leaves it as it was.
					ThreeSixtyCircleController.Instance.circleCollider = pentagon.GetComponent<Collider2D>();
					break;
				}
				case ShapeType.Hexagon: {
					hexagon.SetActive(true);
					ThreeSixtyCircleController.Instance.circleCollider = hexagon.GetComponent<Collider2D>();
					break;
				}
				case ShapeType.Heptagon: {
					heptagon.SetActive(true);
					ThreeSixtyCircleController.Instance.circleCollider = heptagon.GetComponent<Collider2D>();
					break;
				}
			}
			ThreeSixtyManager.shapeType = shapeType;
		}

		public static void SwitchToNextColor( ) {
			// Picks the colour index used by hard levels.
			int currentNumber = Random.Range(0, ColorManager.colorSwitchColors.Length);
			if (currentNumber == currentColorIndex) {
				// On a repeat, steps to the next index and wraps: with 4 colours, a roll of 3 when
				// the current index is 3 becomes 0. The colour therefore changes whenever at least
				// two colours exist.
				currentNumber++;
				currentNumber %= ColorManager.colorSwitchColors.Length;
			}
			currentColorIndex = currentNumber;
		}
	}
}
