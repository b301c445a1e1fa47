/*
 * A collectable worth a random 1 to 4 segments, since Random.Range's integer upper bound is
 * exclusive, shown as text that stays upright. OnEnable restores the full alpha and scale that
 * ShowEffect's grow-and-fade tween changes, so a pooled instance looks fresh on each reuse. The
 * tween deactivates the object when it ends.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

namespace ThreeSixty {
	public class ThreeSixtyPoint : MonoBehaviour {

		public Transform pointTransform;
		public SpriteRenderer pointSpriteRenderer;
		public TextMeshPro text;
		public int pointValue;
		private Ease ease = Ease.OutCubic;
		private float tweenTime = 0.35f;
		private Vector3 spriteRendererOriginalScale;
		private Color spriteRendererOriginalColor;

		private void Awake() {
			// Captured once, so repeated effects and resets never compound the scale.
			spriteRendererOriginalScale = pointSpriteRenderer.transform.localScale;
		}

		private void OnEnable() {
			pointValue = Random.Range(1, 5);
			text.text = pointValue.ToString();
			text.color = Color.white;
			spriteRendererOriginalColor = pointSpriteRenderer.color;
			spriteRendererOriginalColor.a = 1f;
			pointSpriteRenderer.color = spriteRendererOriginalColor;
			pointSpriteRenderer.transform.localScale = spriteRendererOriginalScale;
		}

		private void Update() {
			transform.rotation = Quaternion.Euler(PV.V_0_0_0);
		}

		public void ShowEffect() {
			pointSpriteRenderer.transform.DOScale(spriteRendererOriginalScale * 3, tweenTime).SetEase(ease).OnComplete(() => {
				gameObject.SetActive(false);
			});
			pointSpriteRenderer.DOFade(0, tweenTime).SetEase(ease);
			text.DOFade(0, tweenTime).SetEase(ease);
		}
	}
}
