/*
 * A pooled rocket pickup. If it is not collected within 10 seconds, it shrinks over 0.3 s and
 * removes itself through DeactiveRocket. Disabling it kills the pending timeout.
 */
using UnityEngine;
using DG.Tweening;

namespace ThreeSixty {

	public class ThreeSixtyRocket : MonoBehaviour {

		public Transform rocketTransform;
		private Transform _transform;
		private Sequence timeoutSequence;

		private void Awake() {
			_transform = transform;
		}

		private void OnEnable() {
			_transform.localScale = PV.V_1_1_1;
			timeoutSequence = DOTween.Sequence();
			timeoutSequence.PrependInterval(10f);
			timeoutSequence.Append(_transform.DOScale(PV.V_0_0, 0.3f).OnComplete(() => { 
				ThreeSixtyPointManager.Instance.DeactiveRocket(this);
			}));
		}

		private void OnDisable() {
			timeoutSequence.Kill();
		}
	}
}
