/*
 * Turns press-and-hold input into rotation of the shape's rigidbody. Update sets isRotating on a
 * press and clears it on release or player death, and FixedUpdate turns toward the side of the
 * screen the pointer is on. The first press also starts the ball through
 * ThreeSixtyPlayer.OnGamePlayStart. Both loops stop during game over, outside gameplay, or while
 * the static isToDisableInput flag is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ThreeSixty {

	public class ThreeSixtyCircleController : MonoBehaviour {

		public static ThreeSixtyCircleController Instance;

		public bool isRotating = false;
		public float rotationSpeed = 120f;
		public SpriteRenderer circleBodyRend;
		public Rigidbody2D circleRB;
		public Collider2D circleCollider;
		public Camera mainCam;
		public SpriteRenderer bgSpriteRenderer;
		public GameObject deadZone;
		public static bool isToDisableInput;

		void Awake() {
			Instance = this;
			// The flag is static and so outlives the scene, which is why it is reset here;
			// DestroyPlayer sets it.
			isToDisableInput = false;
		}

		void Update() {
			if (GlobalData.isInGameOver || !GlobalData.isInGamePlay || isToDisableInput) {
				return;
			}
			// Release is checked before the UI early returns, so lifting a finger over a UI
			// element still stops rotation.
			if (Input.GetMouseButtonUp(0)) {
				isRotating = false;
			}
			foreach (Touch t in Input.touches) {
				if (EventSystem.current.IsPointerOverGameObject(t.fingerId)) {
					return;
				}
			}
			if (EventSystem.current.IsPointerOverGameObject()) {
				return;
			}
			if (Input.GetMouseButtonDown(0)) {
				if (!ThreeSixtyPlayer.Instance.isPlayed) {
					ThreeSixtyPlayer.Instance.OnGamePlayStart();
					GamePlayTutorial.HideTutorial(false);
				}
				isRotating = true;
			}
			if (Input.GetMouseButtonUp(0)) {
				isRotating = false;
			}
			if (ThreeSixtyPlayer.Instance.isDead) {
				isRotating = false;
			}
		}

		void FixedUpdate() {
			if (GlobalData.isInGameOver || !GlobalData.isInGamePlay || isToDisableInput) {
				return;
			}
			if (isRotating) {
				// Compares the pointer's world x with 0, not with the screen centre: right of it
				// turns positively, left of it negatively.
				if (mainCam.ScreenToWorldPoint(Input.mousePosition).x > 0) {
					Rotate(1);
				} else {
					Rotate(-1);
				}
			}
		}

		void Rotate(int rotationSide) {
			// With a 0.02 s fixed step at 120 degrees per second, each step turns 2.4 degrees.
			circleRB.MoveRotation(circleRB.rotation + (rotationSide * rotationSpeed * Time.fixedDeltaTime));
		}
	}

}
