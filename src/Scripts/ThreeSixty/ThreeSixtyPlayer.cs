/*
 * Drives the ball. It stays kinematic with its collider off until OnGamePlayStart, after which
 * FixedUpdate eases its speed toward speed while keeping its direction. Border collisions add
 * score and rocket-mode counts, and the dead border kills unless the level target is met. Triggers
 * handle the pickup and hazard layers from ThreeSixtyLayers. OnLevelStart changes speed, gravity
 * and colour rules by difficulty, and DestroyPlayer shuts off input and visuals before calling
 * ThreeSixtyManager.GameOver.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using DG.Tweening;

namespace ThreeSixty {

	public class ThreeSixtyPlayer : MonoBehaviour {

		public static ThreeSixtyPlayer Instance;
		/// <summary>
		/// Target speed magnitude; medium and hard levels overwrite it on level start.
		/// </summary>
		public float speed = 3.5f;
		/// <summary>
		/// Lerp rate in FixedUpdate; a higher value snaps the velocity to speed faster.
		/// </summary>
		public float factor = 10f;
		public Transform playerTextTransform;
		public Transform playerView;
		public Transform playerSpriteHolder;
		public Rigidbody2D rb;
		public Collider2D playerCollider;
		public SpriteRenderer ballRenderer;
		public int currentNoOfSegments = 3;
		public TextMeshPro noOfSegments;
		public bool isPlayed;
		public bool isDead;
		public int hitCount = 0;
		/// <summary>
		/// Makes several border contacts within IncreaseHit's wait count as a single hit.
		/// </summary>
		private bool isCalled;
		/// <summary>
		/// The same guard for obstacle triggers, cleared by CheckObstacleHit after its wait.
		/// </summary>
		private bool isToCheckObstacleHit;
		private Sequence rocketModeSequence;

		private void Awake() {
			Instance = this;
		}

		private void Start() {
			// Keeps the ball still and deaf to contacts until the first press calls
			// OnGamePlayStart.
			rb.isKinematic = true;
			playerCollider.enabled = false;
			noOfSegments.text = currentNoOfSegments.ToString();
			ballRenderer.sprite = PurchaseManager.GetSelectedItemSprite();
		}

		private void OnEnable() {
			GameEvents.OnLevelStart += OnLevelStart;
		}

		private void OnDisable() {
			GameEvents.OnLevelStart -= OnLevelStart;
		}

		void OnLevelStart(LevelInfo levelInfo) {
			// Cleared first so that medium and hard levels show no segment count.
			noOfSegments.text = string.Empty;
			if (LevelManager.IsInEasyLevel) {
				noOfSegments.text = currentNoOfSegments.ToString();
			}
			else if (LevelManager.IsInMediumLevel) {
				speed = 2.75f;
				factor = 5f;
				rb.gravityScale = 0.125f;
			} else if (LevelManager.IsInHardLevel) {
				speed = 2.5f;
				factor = 10f;
				rb.gravityScale = 0.125f;
				// Hard levels start with the ball at the current colour index, which obstacle
				// colours are then checked against.
				ballRenderer.color = ColorManager.colorSwitchColors[ThreeSixtyManager.currentColorIndex];
			}
		}

		void UpdatePlayerColor() {
			ballRenderer.DOColor(ColorManager.colorSwitchColors[ThreeSixtyManager.currentColorIndex], 0.25f);
		}

		public void OnGamePlayStart() {
			isPlayed = true;
			rb.isKinematic = false;
			playerCollider.enabled = true;
			// Starting push to the right. Velocity must be non-zero here, because FixedUpdate
			// scales the normalized velocity and a zero vector would stay zero.
			rb.AddForce(new Vector2(10, 0));
		}

		void Update() {
			// Reset every frame so the view and sprite stay upright however the body rotates.
			playerView.rotation = Quaternion.Euler(PV.V_0_0_0);
			playerSpriteHolder.rotation = Quaternion.Euler(PV.V_0_0_0);
		}

		private void FixedUpdate() {
			if (GlobalData.isInGameOver || !GlobalData.isInGamePlay || isDead) {
				return;
			}
			Vector3 cur = rb.velocity;
			Vector3 target = rb.velocity.normalized * speed;
			if (!GlobalData.isInGameOver) {
				// With a 0.02 s step and factor 10 the velocity moves 20% of the way each step: a
				// speed of 5 toward 3.5 becomes 4.7.
				rb.velocity = Vector3.Lerp(cur, target, Time.fixedDeltaTime * factor);
			}
		}

		private void OnCollisionEnter2D(Collision2D collisionInfo) {
			if (collisionInfo.gameObject.layer == ThreeSixtyLayers.BORDER) {
				SoundManager.PlaySound(SoundManager.Instance.sound_hit);
				VibrationManager.TriggerVibration(HapticTypes.LightImpact);
				ThreeSixtyObstacleManager.Instance.ChangeSet();
				if (!isCalled) {
					isCalled = true;
					// Unity cannot start a coroutine on an inactive object, hence the hierarchy
					// check.
					if (gameObject.activeInHierarchy) {
						StartCoroutine(IncreaseHit());
					}
				}
			}
			if (collisionInfo.gameObject.layer == ThreeSixtyLayers.DEAD_BORDER) {
				// Once the level target is met, touching the dead border no longer kills.
				if (!ThreeSixtyLevelManager.isLevelTergetMet) {
					DestroyPlayer();
				}
			}
		}

		private IEnumerator IncreaseHit( ) {
			// Border hits add score only in medium and hard levels.
			if (LevelManager.IsInMediumLevel || LevelManager.IsInHardLevel) {
				ScoreManager.UpdateScore(1);
			}
			hitCount++;
			// isCalled stays true for the PV.W_P2 wait.
			yield return PV.W_P2;
			isCalled = false;
		}

		private void OnCollisionExit2D(Collision2D collisionInfo) {
			if (collisionInfo.gameObject.layer == ThreeSixtyLayers.BORDER) {
				// Random nudge only for polygon shapes; bounces off the circle are left to
				// physics.
				if (ThreeSixtyManager.shapeType != ShapeType.Circle) {
					RandomnessInForce();
				}
				// Outside rocket mode, each border exit moves the counter toward the next rocket.
				// Inside it, exits are counted until maxHitToDisableRocketMode ends the mode.
				if (!ThreeSixtyRocketManager.isInRocketMode) {
					ThreeSixtyRocketManager.Instance.currentIntervalToGetRocketMode++;
				}
				else {
					ThreeSixtyRocketManager.Instance.currentHitInRocketMode++;
					if (ThreeSixtyRocketManager.Instance.currentHitInRocketMode >= ThreeSixtyRocketManager.Instance.maxHitToDisableRocketMode) {
						DisableRocketModeAnimation();
					}
				}
			}
		}

		/// <summary>
		/// Applies a one-unit impulse per axis pointing from the ball's quadrant toward the origin:
		/// at (2, -1) the force is (-1, 1). When x or y is exactly 0, no branch matches and the
		/// impulse is zero.
		/// </summary>
		void RandomnessInForce() {
			float x = transform.position.x;
			float y = transform.position.y;
			int forceX = 0;
			int forceY = 0;
			float val = Random.value;
			if (x > 0 && y > 0) {
				forceX = -1;
				forceY = -1;
			} else if (x > 0 && y < 0) {
				forceX = -1;
				forceY = 1;
			} else if (x < 0 && y > 0) {
				forceX = 1;
				forceY = -1;
			} else if (x < 0 && y < 0) {
				forceX = 1;
				forceY = 1;
			}
			rb.AddForce(new Vector2(forceX, forceY), ForceMode2D.Impulse);
		}

		private IEnumerator CheckObstacleHit() {
			yield return PV.W_P5;
			isToCheckObstacleHit = false;
		}

		private void OnTriggerEnter2D(Collider2D triggerInfo) {
			if (triggerInfo.gameObject.layer == ThreeSixtyLayers.LEVEL_FINISH) {
				// Turning off the collider and dead zone stops any further contact from
				// registering after the finish.
				playerCollider.enabled = false;
				ThreeSixtyCircleController.Instance.deadZone.SetActive(false);
				ThreeSixtyLevelManager.Instance.levelFinishParticle.SetActive(true);
				LevelManager.LevelOver(true, 2f);
				SoundManager.PlaySound(SoundManager.Instance.sound_complete_challenge);
			}
			if (triggerInfo.gameObject.layer == ThreeSixtyLayers.POINT) {
				ThreeSixtyPoint point = triggerInfo.gameObject.GetComponent<ThreeSixtyPoint>();
				if (point != null) {
					Add(point.pointValue);
					ThreeSixtyPointManager.Instance.DeactivePoint(point);
					SoundManager.PlaySound(SoundManager.Instance.sound_point_collect);
				}
			}
			if (triggerInfo.gameObject.layer == ThreeSixtyLayers.OBSTACLE) {
				// Handles only one obstacle trigger per PV.W_P5 window, so overlapping colliders
				// are not counted twice.
				if (!isToCheckObstacleHit) {
					isToCheckObstacleHit = true;
					StartCoroutine(CheckObstacleHit());
					if (LevelManager.IsInMediumLevel) {
						ThreeSixtyBlinkObstacle blinkObstacle = triggerInfo.GetComponent<ThreeSixtyObstacleCollider>().threeSixtyBlinkObstacle;
						if (blinkObstacle != null) {
							// Touching a blink obstacle that is already dead turns off the shape's
							// collider; otherwise the obstacle's blink restarts.
							if (blinkObstacle.isObstacleDead) {
								ThreeSixtyCircleController.Instance.circleCollider.enabled = false;
							}
							else {
								blinkObstacle.ResetBlink();
							}
						}
					}
					ThreeSixtyObstacle obstacle = triggerInfo.GetComponent<ThreeSixtyObstacleCollider>().threeSixtyObstacle;
					if (obstacle != null) {
						obstacle.Reduce();
						obstacle.Animate();
						ThreeSixtyObstacleManager.Instance.currentActiveBox = obstacle.obstacleSet.obstacleBox;
						ParticleEffect(obstacle.obstacleSpriteRenderer.color);
						if (LevelManager.IsInHardLevel) {
							// In hard levels, hitting an obstacle of the ball's colour moves to
							// another colour and tweens the ball to it. Any other colour ends the
							// game.
							if (obstacle.colorIndex == ThreeSixtyManager.currentColorIndex) {
								ThreeSixtyManager.SwitchToNextColor();
								UpdatePlayerColor();
							}
							else {
								DestroyPlayer();
							}
						}
					}
				}
			}
			if (triggerInfo.gameObject.layer == ThreeSixtyLayers.STAR) {
				ThreeSixtyStar star = triggerInfo.GetComponent<ThreeSixtyStar>();
				if (star != null) {
					// The collider is turned off at once so the star cannot be collected twice
					// while its effect plays.
					star.boxCollider2D.enabled = false;
					CurrencyManager.UpdateCurrency(1);
					ThreeSixtyPointManager.Instance.DeactiveStar(star);
				}
			}
			if (triggerInfo.gameObject.layer == ThreeSixtyLayers.SPIKE) {
				ParticleEffect(Color.white);
				DestroyPlayer();
			}
			if (triggerInfo.gameObject.layer == ThreeSixtyLayers.ROCKET) {
				ThreeSixtyRocket rocket = triggerInfo.GetComponent<ThreeSixtyRocket>();
				if (rocket != null) {
					EnableRocketModeAnimation();
					ThreeSixtyPointManager.Instance.DeactiveRocket(rocket);
				}
			}
		}

		void ParticleEffect(Color color) {
			// Reuses a pooled particle object, recoloured and placed at the ball.
			GameObject go = ThreeSixtyManager.Instance.particlePool.PoolFirstPrefab();
			go.transform.position = transform.position;
			go.transform.rotation = transform.rotation;
			var mainModule = go.GetComponent<ParticleSystem>().main;
			mainModule.startColor = color;
			go.SetActive(true);
			go.GetComponent<ParticleSystem>().Play();
		}

		public void Add(int len) {
			currentNoOfSegments += len;
			noOfSegments.text = currentNoOfSegments.ToString();
		}

		/// <summary>
		/// Score always rises by len, but segments drop only outside rocket mode.
		/// </summary>
		public void Remove(int len) {
			ScoreManager.UpdateScore(len);
			if (!ThreeSixtyRocketManager.isInRocketMode) {
				currentNoOfSegments -= len;
				noOfSegments.text = currentNoOfSegments.ToString();
			}
		}

		public void DestroyPlayer() {
			// isDead stops the velocity control in FixedUpdate and makes the circle controller
			// drop rotation; isToDisableInput blocks new input.
			isDead = true;
			ThreeSixtyCircleController.isToDisableInput = true;
			playerCollider.enabled = false;
			playerView.gameObject.SetActive(false);
			playerSpriteHolder.gameObject.SetActive(false);
			noOfSegments.gameObject.SetActive(false);
			ThreeSixtyManager.Instance.GameOver();
		}

		void EnableRocketModeAnimation() {
			ThreeSixtyRocketManager.isInRocketMode = true;
			rocketModeSequence = DOTween.Sequence();
			// Four 0.2 s colour tweens loop forever (-1) until DisableRocketModeAnimation kills
			// the sequence. The target colours are read once here, so every loop repeats the same
			// four.
			rocketModeSequence.Append(ballRenderer.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
			rocketModeSequence.Append(ballRenderer.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
			rocketModeSequence.Append(ballRenderer.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
			rocketModeSequence.Append(ballRenderer.DOColor(ColorManager.GetSequenceGamePlayElementColor(), 0.2f));
			rocketModeSequence.SetLoops(-1);
			SoundManager.PlaySound(SoundManager.Instance.sound_power);
		}

		void DisableRocketModeAnimation() {
			// Resets both rocket counters so the count toward the next rocket starts again from
			// zero.
			ThreeSixtyRocketManager.Instance.currentIntervalToGetRocketMode = 0;
			ThreeSixtyRocketManager.isInRocketMode = false;
			rocketModeSequence.Kill();
			ballRenderer.DOColor(Color.white, 0.2f);
			ThreeSixtyRocketManager.Instance.currentHitInRocketMode = 0;
		}
	}
}
