/*
 * Holds inspector references to the player's transforms, renderer, trail, shake animator, rotation
 * script and segment display.
 */
using TMPro;
using UnityEngine;

public class DipDopPlayerViews : MonoBehaviour
{
	public Transform playerTransform;

	public Transform playerRoot;

	public Transform playerMiddle;

	public SpriteRenderer playerRenderer;

	public Transform playerSpriteHolder;

	public TrailRenderer trailRenderer;

	public Animator playerShake;

	public RotateZ playerRotateScript;

	public GameObject playerSegmentStatus;
}
