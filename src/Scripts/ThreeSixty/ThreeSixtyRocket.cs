using UnityEngine;
using DG.Tweening;

namespace ThreeSixty {

	public class ThreeSixtyRocket : MonoBehaviour {

		public Transform rocketTransform;
		private Transform _transform;
		private Sequence s;

		private void Awake() {
			_transform = transform;
		}

		private void OnEnable() {
			_transform.localScale = PV.V_1_1_1;
			s = DOTween.Sequence();
			s.PrependInterval(10f);
			s.Append(_transform.DOScale(PV.V_0_0, 0.3f).OnComplete(() => { 
				ThreeSixtyPointManager.Instance.DeactiveRocket(this);
			}));
		}

		private void OnDisable() {
			s.Kill();
		}
	}
}
