/*
 * Holds references to the player ball's body, constant force, rotator, trail and sprite.
 */
using UnityEngine;

public class DunkBallPlayerView : MonoBehaviour
{
    public Rigidbody2D rb;

    public ConstantForce2D constantForce;

    public RotateZ rz;

    public TrailRenderer trail;

    public SpriteRenderer sprite;
}
