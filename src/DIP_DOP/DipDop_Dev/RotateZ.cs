/*
 * Spins its object about z at rotateSpeed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RotateZ : MonoBehaviour
{
	public float rotateSpeed;

	void Update()
	{
		transform.Rotate(0f, 0f, rotateSpeed * Time.deltaTime);
	}
}
