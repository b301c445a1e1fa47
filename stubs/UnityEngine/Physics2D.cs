// Stand-in for Unity's 2D physics components (Box2D underneath in Unity): Rigidbody2D, ConstantForce2D, the
// Circle/Box/Edge colliders, PhysicsMaterial2D, and what callbacks and queries hand back (Collision2D,
// ContactPoint2D, RaycastHit2D); plus the 3D Physics layer matrix the layer managers also set (no 3D bodies).
// The simulation itself (Physics2D: the step, contacts, callbacks, raycasts) is in Physics2DWorld.cs.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    [Flags]
    public enum RigidbodyConstraints2D { FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness { get; set; }
        public float friction { get; set; } = 0.4f;
        public PhysicsMaterial2D(string name) { this.name = name; }
    }

    // A body moves its own Transform: the Transform is the body's position and rotation, so scripts may also
    // move it directly (Translate) and the next step carries on from there.
    public sealed class Rigidbody2D : Component
    {
        static Rigidbody2D() { Engine.physicsStep = Physics2D.Step; }
        public Rigidbody2D() { Physics2D.bodies.Add(this); }

        RigidbodyType2D type;
        public RigidbodyType2D bodyType
        {
            get => type;
            set { type = value; if (value == RigidbodyType2D.Static) { velocity = Vector2.zero; angularVelocity = 0; } }
        }
        public bool isKinematic { get => type == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public bool simulated { get; set; } = true;
        public float gravityScale { get; set; } = 1;
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public RigidbodyConstraints2D constraints { get; set; }
        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints2D.FreezeRotation) != 0;
            set => constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation;
        }
        public PhysicsMaterial2D sharedMaterial { get; set; }

        // Runtime state, not part of a prefab.
        [field: NonSerialized] public Vector2 velocity { get; set; }
        [field: NonSerialized] public float angularVelocity { get; set; }
        [NonSerialized] internal Vector2 force;
        [NonSerialized] internal Vector2? movePosition;
        [NonSerialized] internal float? moveRotation;
        [NonSerialized] internal Vector2 stepVelocity;      // a kinematic body's velocity this step, moves included
        [NonSerialized] internal float stepAngularVelocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
        /// <summary>
        /// Reading this goes through eulerAngles, so the angle always comes back wrapped into 0 to
        /// 360. Unity's Rigidbody2D.rotation keeps the unwrapped angle, so 370 stays 370 there.
        /// </summary>
        public float rotation
        {
            get => transform.eulerAngles.z;
            set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (type != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / Physics2D.Mass(this);
            else this.force += force;
        }
        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force) =>
            AddForce(Physics2D.Rotate(relativeForce, rotation), mode);
        public void MoveRotation(float angle) => moveRotation = angle;
    }

    // Adds its force (world), relative force (body space) every physics step to the Rigidbody2D beside it.
    public class ConstantForce2D : Behaviour
    {
        public Vector2 force { get; set; }
        public Vector2 relativeForce { get; set; }
        public float torque { get; set; }
    }

    public abstract class Collider2D : Behaviour
    {
        static Collider2D() { Engine.physicsStep = Physics2D.Step; }
        protected Collider2D() { Physics2D.colliders.Add(this); }

        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }

        // The shape in world space: convex pieces (1 point = circle, 2 = segment, 4 = box) rounded by a radius;
        // size is the shape's smallest extent (how far it may move in one substep).
        internal abstract Vector2[][] WorldPieces(Physics2D.Affine m, out float radius, out float size);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector2[][] WorldPieces(Physics2D.Affine m, out float r, out float size)
        {
            r = size = radius * m.Scale;
            return new[] { new[] { m.Apply(offset) } };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public float edgeRadius { get; set; }

        internal override Vector2[][] WorldPieces(Physics2D.Affine m, out float r, out float extent)
        {
            float hx = size.x / 2, hy = size.y / 2;
            r = edgeRadius * m.Scale;
            extent = Mathf.Min(Mathf.Abs(hx) * m.ScaleX, Mathf.Abs(hy) * m.ScaleY) + r;
            Vector2 o = offset;
            return new[] { new[] { m.Apply(o + new Vector2(hx, hy)), m.Apply(o + new Vector2(-hx, hy)), m.Apply(o + new Vector2(-hx, -hy)), m.Apply(o + new Vector2(hx, -hy)) } };
        }
    }

    // An open chain of segments through points (local space); both sides are solid.
    public class EdgeCollider2D : Collider2D
    {
        Vector2[] edgePoints = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        public Vector2[] points { get => (Vector2[])edgePoints.Clone(); set => edgePoints = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        public int pointCount => edgePoints.Length;
        public int edgeCount => Mathf.Max(0, edgePoints.Length - 1);
        public float edgeRadius { get; set; }

        internal override Vector2[][] WorldPieces(Physics2D.Affine m, out float r, out float size)
        {
            r = edgeRadius * m.Scale;
            size = Mathf.Max(r, 0.05f);
            Vector2 o = offset;
            Vector2[] w = edgePoints.Select(p => m.Apply(p + o)).ToArray();
            var pieces = new Vector2[edgeCount][];
            for (int i = 0; i < pieces.Length; i++) pieces[i] = new[] { w[i], w[i + 1] };
            return pieces;
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }        // points from collider (the other one) towards otherCollider (this one)
        public float separation { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public Rigidbody2D otherRigidbody { get; internal set; }
    }

    // What OnCollision*2D receives: collider is the other side, otherCollider this side.
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public Rigidbody2D otherRigidbody { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; } = new ContactPoint2D[0];
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Vector2 centroid { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
    }

    // 3D physics: only the layer matrix the layer managers set. Nothing in the game has 3D bodies.
    public static class Physics
    {
        /// <summary>
        /// The matrix is only recorded. Nothing in this class reads it back.
        /// </summary>
        static readonly int[] ignored = new int[32];
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignored[layer1] |= 1 << layer2; ignored[layer2] |= 1 << layer1; }
            else { ignored[layer1] &= ~(1 << layer2); ignored[layer2] &= ~(1 << layer1); }
        }
    }
}
