/*
 * Builds the attached EdgeCollider2D into a closed ring that approximates a circle of Radius using
 * NumPoints segments. It rebuilds the ring in both edit mode and play mode whenever the point
 * count or radius differs from what was last built.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(EdgeCollider2D))]
public class CircleEdgeCollider2D : MonoBehaviour
{
	private EdgeCollider2D EdgeCollider;
	
	public float Radius = 1f;
	
	public int NumPoints = 32;
	
	private float CurrentRadius;
	
	void Start()
	{
		CreateCircle();
	}
	
	void Update()
	{
		if( NumPoints != EdgeCollider.pointCount || CurrentRadius != Radius )
		{
			CreateCircle();
		}
	}
	
    private void CreateCircle()
    {
		// NumPoints + 1 points are needed to close the ring. For example, with 32 points, index 32
		// gives an angle of 2π, which repeats the first point (0, Radius).
		Vector2[] EdgePoints = new Vector2[NumPoints + 1];

		EdgeCollider = GetComponent<EdgeCollider2D>();

		for( int I = 0; I <= NumPoints; I++ )
		{
			float Angle = (2 * Mathf.PI / NumPoints) * I;

			EdgePoints[I] = new Vector2( Mathf.Sin( Angle ), Mathf.Cos( Angle ) ) * Radius;
		}

		EdgeCollider.points = EdgePoints;

		CurrentRadius = Radius;
    }
}
