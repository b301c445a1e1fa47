using UnityEngine;

public class DipDopTest : MonoBehaviour
{
	public Vector3 pos;

	public float screenWidth;

	Camera mainCamera;

	// Use this for initialization
	void Start()
	{
		mainCamera = Camera.main;
		screenWidth = Screen.width;
		print("Screen Width: " + screenWidth);
	}

	// Update is called once per frame
	void Update()
	{
		// Exposes this object's screen position each frame, to compare against the logged width.
		pos = mainCamera.WorldToScreenPoint(transform.position);
	}
}
