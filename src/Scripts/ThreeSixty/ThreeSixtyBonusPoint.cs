/*
 * Plays a one-shot DOTween pop when the object starts. It scales up to 1.4, then settles to 1.2 at
 * 0.4 s. From 0.6 s it fades the sprite over 0.5 s and floats the point upward over 2 s. The whole
 * object is destroyed when that move ends, at about 2.6 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ThreeSixty
{
    public class ThreeSixtyBonusPoint : MonoBehaviour
    {
        public Transform point;
        public SpriteRenderer pointRend;
        private bool isStarted = false;
        void Start()
        {
            if (!isStarted)
            {
                isStarted = true;
                Show();
            }
        }

        void Show()
        {
            transform.DOScale(1.4f, 0.4f);
            transform.DOScale(1.2f, 0.4f).SetDelay(0.4f);
            pointRend.DOFade(0, .5f).SetDelay(.6f);
            point.DOLocalMove(new Vector3(0, 0.5f), 2f).SetDelay(0.6f).OnComplete(() => { Destroy(gameObject); });
        }
    }
}
