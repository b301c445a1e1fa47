/*
 * An obstacle that charges the player noOfSegmentsToDeduct segments when Reduce is called, clears
 * its label, and punches its holder's scale on Animate. SetReferences wires the fields from the
 * hierarchy. It expects the holder as child 0, with the label as the holder's child 0 and the
 * sprite as its child 1. Start sizes the label against this object's x scale.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;


namespace ThreeSixty
{
    public class ThreeSixtyObstacle : MonoBehaviour
    {
        public ThreeSixtyObstacleSet obstacleSet;
        public Transform textTransform;
        public TextMeshPro obstacleText;
        public SpriteRenderer obstacleSpriteRenderer;
        public Transform holder;

        public int noOfSegmentsToDeduct;
        public int colorIndex;

        private void Reset()
        {
        }

        private void Start()
        {
            SetInEditMode();
        }

        public void SetInEditMode()
        {
            float obstacleSize = 0.5f;

            float parentScale = this.transform.localScale.x;
            // This division keeps the label's world size independent of this object's scale. For
            // example, an x scale of 2 gives 0.5 / 2 = 0.25 and a text scale of 0.125, which
            // multiplies back to 0.25 times the holder's scale.
            float compareableScale = obstacleSize / parentScale;
            float textScale = compareableScale / 2f;
            textTransform.localScale = new Vector3(textScale, textScale, textScale);
            textTransform.localPosition = new Vector3(0f, 0.65f, 0);
        }
        public void SetReferences()
        {
            obstacleSet = this.GetComponentInParent<ThreeSixtyObstacleSet>();
            holder = this.transform.GetChild(0);
            textTransform = holder.GetChild(0);
            obstacleText = holder.GetChild(0).GetComponent<TextMeshPro>();
            obstacleSpriteRenderer = holder.GetChild(1).GetComponent<SpriteRenderer>();
        }

        public void Reduce()
        {
            // A count of zero means the obstacle is already spent. Because the count is reset to
            // zero below, each obstacle deducts at most once.
            if (noOfSegmentsToDeduct == 0)
                return;

            obstacleText.text = "0";

            // The player must have strictly more segments than the cost to survive. With an equal
            // or smaller count, the player is destroyed, unless rocket mode is on or the rigidbody
            // is kinematic, in which case segments are removed anyway.
            if (ThreeSixtyPlayer.Instance.currentNoOfSegments > noOfSegmentsToDeduct)
            {
                ThreeSixtyPlayer.Instance.Remove(noOfSegmentsToDeduct);
            }
            else
            {
                if (!ThreeSixtyRocketManager.isInRocketMode && !ThreeSixtyPlayer.Instance.rb.isKinematic)
                {
                    ThreeSixtyPlayer.Instance.DestroyPlayer();
                }
                else
                {
                    ThreeSixtyPlayer.Instance.Remove(noOfSegmentsToDeduct);
                }
            }
            noOfSegmentsToDeduct = 0;
        }

        public void Animate()
        {
            holder.DOPunchScale(new Vector3(0, -0.1f, 0), 0.2f, 10, 1);
        }
    }
}
