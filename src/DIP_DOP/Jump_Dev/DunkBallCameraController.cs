/*
 * Keeps the first instance as a static singleton, caches Camera.main in a static field, and fires
 * the shake triggers on its animator.
 */
using UnityEngine;

public class DunkBallCameraController : MonoBehaviour
{
	public static DunkBallCameraController Instance;

    public static Camera mainCamera;

    public Animator anim;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        mainCamera = Camera.main;
    }
	
	public void Shake()
    {
        anim.SetTrigger("Shake");
    }

    public void SmallShake()
    {
        anim.SetTrigger("SmallShake");
    }
}
