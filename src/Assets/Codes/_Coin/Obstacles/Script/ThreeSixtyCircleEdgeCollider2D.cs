/*
 * Shapes the attached EdgeCollider2D, once at Start, into a circle of NumPoints evenly spaced
 * points at Radius around the object's origin.
 */
using UnityEngine;

namespace ThreeSixty {

	[RequireComponent(typeof(EdgeCollider2D))]
	public class ThreeSixtyCircleEdgeCollider2D : MonoBehaviour {

		public float Radius = 1f;
		public int NumPoints = 32;

		private EdgeCollider2D EdgeCollider;
		private float CurrentRadius;

		private void Start() {
			CreateCircle();
		}

		private void CreateCircle() {
			// The extra slot holds i = NumPoints, whose angle is 2π, repeating the first point so
			// the outline closes.
			Vector2[] points = new Vector2[NumPoints + 1];
			EdgeCollider = GetComponent<EdgeCollider2D>();
			for (int i = 0; i <= NumPoints; ++i) {
				float rad = Mathf.PI * 2f / NumPoints * i;
				// With sine for x and cosine for y, the first point is (0, Radius) and the points
				// run clockwise.
				points[i] = new Vector2(Mathf.Sin(rad), Mathf.Cos(rad)) * Radius;
			}
			EdgeCollider.points = points;
			CurrentRadius = Radius;
		}
	}
}
