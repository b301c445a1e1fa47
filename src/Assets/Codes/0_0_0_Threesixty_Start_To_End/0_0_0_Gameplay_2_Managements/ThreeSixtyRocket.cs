using UnityEngine;
using DG.Tweening;

namespace ThreeSixty {

	public class ThreeSixtyRocket : MonoBehaviour {

		public Transform rocketTransform;
		private Transform _transform;

		private void Awake() {
			_transform = transform;
		}

		private void OnEnable() {
			_transform.localScale = PV.V_1_1_1;
			Sequence s = DOTween.Sequence();
			s.PrependInterval(10f);
			s.Append(_transform.DOScale(PV.V_0_0, 0.3f).OnComplete(() => { 
				gameObject.SetActive(false);
			}));
		}
	}
}
