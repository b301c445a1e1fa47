// Stand-in for Unity's 2D physics simulation (Physics2D): the layer collision matrix, one step per fixed update
// (forces and gravity, kinematic moves, dynamic bodies moved in substeps and pushed out of solid colliders with
// a bounce), trigger and collision callbacks (Enter, Stay, Exit) to both sides, and Physics2D.Raycast.
// Plain geometry: every collider is a few convex pieces (a point, a segment or a box) rounded by a radius.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesStartInColliders { get; set; } = true;
        public static float velocityThreshold { get; set; } = 1;   // slower impacts than this do not bounce

        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();

        // ---- the layer matrix (symmetric; everything collides by default) ----
        static readonly int[] ignored = new int[32];
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignored[layer1] |= 1 << layer2; ignored[layer2] |= 1 << layer1; }
            else { ignored[layer1] &= ~(1 << layer2); ignored[layer2] &= ~(1 << layer1); }
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => (ignored[layer1] & (1 << layer2)) != 0;

        // ---- small helpers ----
        internal static float Mass(Rigidbody2D rb) => rb.mass > 0 ? rb.mass : 1;
        internal static Vector2 Rotate(Vector2 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }
        static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;
        static Vector2 Perp(Vector2 v) => new Vector2(-v.y, v.x);

        static bool Live(Collider2D c, out Rigidbody2D body)
        {
            body = null;
            if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) return false;
            body = BodyOf(c.transform);
            return body == null || body.simulated;
        }

        // ---- world matrices and attached bodies, worked out once per Transform and reused by its children ----
        internal struct Affine
        {
            public float m00, m01, m02, m10, m11, m12, m20, m21, m22;
            public Vector3 t;
            public Vector2 Apply(Vector2 p) => new Vector2(m00 * p.x + m01 * p.y + t.x, m10 * p.x + m11 * p.y + t.y);
            public float ScaleX => Mathf.Sqrt(m00 * m00 + m10 * m10);
            public float ScaleY => Mathf.Sqrt(m01 * m01 + m11 * m11);
            public float Scale => Mathf.Max(ScaleX, ScaleY);
        }
        static readonly Dictionary<Transform, Affine> affines = new Dictionary<Transform, Affine>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<Transform, Rigidbody2D> attached = new Dictionary<Transform, Rigidbody2D>(ReferenceEqualityComparer.Instance);

        // What Transform.TransformPoint does, as one matrix: parent * (translate * rotate * scale).
        static Affine WorldOf(Transform tr)
        {
            if (affines.TryGetValue(tr, out Affine a)) return a;
            Quaternion q = tr.m_LocalRotation;
            Vector3 s = tr.m_LocalScale;
            float x = q.x, y = q.y, z = q.z, w = q.w;
            var l = new Affine
            {
                m00 = (1 - 2 * (y * y + z * z)) * s.x, m01 = 2 * (x * y - z * w) * s.y, m02 = 2 * (x * z + y * w) * s.z,
                m10 = 2 * (x * y + z * w) * s.x, m11 = (1 - 2 * (x * x + z * z)) * s.y, m12 = 2 * (y * z - x * w) * s.z,
                m20 = 2 * (x * z - y * w) * s.x, m21 = 2 * (y * z + x * w) * s.y, m22 = (1 - 2 * (x * x + y * y)) * s.z,
                t = tr.m_LocalPosition
            };
            if (tr.parentRef != null)
            {
                Affine p = WorldOf(tr.parentRef);
                l = new Affine
                {
                    m00 = p.m00 * l.m00 + p.m01 * l.m10 + p.m02 * l.m20, m01 = p.m00 * l.m01 + p.m01 * l.m11 + p.m02 * l.m21, m02 = p.m00 * l.m02 + p.m01 * l.m12 + p.m02 * l.m22,
                    m10 = p.m10 * l.m00 + p.m11 * l.m10 + p.m12 * l.m20, m11 = p.m10 * l.m01 + p.m11 * l.m11 + p.m12 * l.m21, m12 = p.m10 * l.m02 + p.m11 * l.m12 + p.m12 * l.m22,
                    m20 = p.m20 * l.m00 + p.m21 * l.m10 + p.m22 * l.m20, m21 = p.m20 * l.m01 + p.m21 * l.m11 + p.m22 * l.m21, m22 = p.m20 * l.m02 + p.m21 * l.m12 + p.m22 * l.m22,
                    t = new Vector3(p.m00 * l.t.x + p.m01 * l.t.y + p.m02 * l.t.z + p.t.x, p.m10 * l.t.x + p.m11 * l.t.y + p.m12 * l.t.z + p.t.y,
                        p.m20 * l.t.x + p.m21 * l.t.y + p.m22 * l.t.z + p.t.z)
                };
            }
            affines[tr] = l;
            return l;
        }

        static Rigidbody2D BodyOf(Transform tr)
        {
            if (tr == null) return null;
            if (attached.TryGetValue(tr, out Rigidbody2D rb)) return rb;
            rb = tr.gameObject.GetComponent<Rigidbody2D>() ?? BodyOf(tr.parentRef);
            attached[tr] = rb;
            return rb;
        }

        // Transforms move between steps and queries (and bodies come and go): forget what was worked out.
        static void Forget() { affines.Clear(); attached.Clear(); }
        static bool Forgotten() { Forget(); return true; }

        static Vector2[][] Pieces(Collider2D c, out float radius, out float size) => c.WorldPieces(WorldOf(c.transform), out radius, out size);
        static bool Live(Rigidbody2D b) => b != null && b.simulated && b.gameObject.activeInHierarchy;
        static bool IsDynamic(Rigidbody2D b) => b != null && b.bodyType == RigidbodyType2D.Dynamic;

        // ---- one collider's world shape for this step ----
        sealed class Shape
        {
            public Collider2D col;
            public Rigidbody2D body;
            public bool dynamic, trigger;
            public int layer, index;
            public Vector2[][] pieces;
            public float radius, size;
            public Vector2 min, max;

            public Shape(Collider2D c, Rigidbody2D b)
            {
                col = c; body = b; dynamic = IsDynamic(b); trigger = c.isTrigger; layer = c.gameObject.layer;
                Rebuild();
            }
            public void Rebuild()
            {
                pieces = Pieces(col, out radius, out size);
                Bound();
            }
            public void Offset(Vector2 d)
            {
                foreach (Vector2[] p in pieces) for (int i = 0; i < p.Length; i++) p[i] += d;
                min += d; max += d;
            }
            void Bound()
            {
                min = new Vector2(float.MaxValue, float.MaxValue); max = -min;
                foreach (Vector2[] p in pieces)
                    foreach (Vector2 v in p) { min = new Vector2(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y)); max = new Vector2(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y)); }
                min -= new Vector2(radius, radius); max += new Vector2(radius, radius);
            }
            public bool Near(Shape o, float margin) =>
                min.x <= o.max.x + margin && o.min.x <= max.x + margin && min.y <= o.max.y + margin && o.min.y <= max.y + margin;
        }

        struct Contact { public Vector2 normal, point; public float depth; }   // normal from A to B; depth > 0 overlaps

        // A pair of colliders touching this step, A the one with the lower instance id.
        sealed class Pair
        {
            public long key;
            public Collider2D a, b;
            public Rigidbody2D ba, bb;
            public bool trigger;
            public Vector2 point, normal, relativeVelocity;   // normal from a to b; velocity of b relative to a
            public float separation;
        }

        static Dictionary<long, Pair> touching = new Dictionary<long, Pair>();
        const float ContactMargin = 0.01f;
        const int MaxSubsteps = 32;

        // ---- the step ----
        internal static void Step(float dt)
        {
            if (dt <= 0) return;
            Forget();
            colliders.RemoveAll(c => c.destroyed);
            bodies.RemoveAll(b => b.destroyed);

            foreach (Rigidbody2D rb in bodies.ToArray())
            {
                if (!Live(rb)) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic) Integrate(rb, dt);
                else MoveKinematic(rb, dt);
            }

            Forget();   // kinematic moves happened
            var shapes = new List<Shape>();
            foreach (Collider2D c in colliders.ToArray())
                if (Live(c, out Rigidbody2D body)) shapes.Add(new Shape(c, body) { index = shapes.Count });
            var byBody = new Dictionary<Rigidbody2D, List<Shape>>(ReferenceEqualityComparer.Instance);
            foreach (Shape s in shapes.Where(s => s.body != null))
            {
                if (!byBody.TryGetValue(s.body, out var list)) byBody[s.body] = list = new List<Shape>();
                list.Add(s);
            }
            var current = new Dictionary<long, Pair>();
            var order = new List<Pair>();

            // Dynamic bodies move in substeps short enough that a ball cannot pass through a thin edge.
            List<Rigidbody2D> movers = byBody.Keys.Where(IsDynamic).ToList();
            foreach (Rigidbody2D rb in bodies) if (Live(rb) && IsDynamic(rb) && !byBody.ContainsKey(rb)) movers.Add(rb);
            int steps = 1;
            foreach (Rigidbody2D rb in movers)
            {
                float size = byBody.TryGetValue(rb, out var own) ? Mathf.Max(0.02f, own.Min(s => s.size)) : 1;
                steps = Math.Max(steps, Mathf.CeilToInt(rb.velocity.magnitude * dt / (0.25f * size)));
            }
            steps = Math.Min(steps, MaxSubsteps);
            float h = dt / steps;
            List<Shape> dynamicShapes = shapes.Where(s => s.dynamic).ToList();
            for (int k = 0; k < steps; k++)
            {
                if (movers.Count > 0) affines.Clear();
                foreach (Rigidbody2D rb in movers)
                {
                    rb.transform.position += (Vector3)(rb.velocity * h);
                    if (rb.angularVelocity != 0) rb.rotation += rb.angularVelocity * h;
                    if (byBody.TryGetValue(rb, out var own)) foreach (Shape s in own) s.Rebuild();
                }
                foreach (Shape x in dynamicShapes)
                    foreach (Shape y in shapes)
                    {
                        if (y.dynamic && y.index <= x.index) continue;
                        if (!Eligible(x, y, out bool trigger) || !x.Near(y, ContactMargin)) continue;
                        if (trigger) Overlap(x, y, current, order);
                        else Solve(x, y, byBody, current, order);
                    }
            }

            // Kinematic and static bodies only meet through triggers.
            for (int i = 0; i < shapes.Count; i++)
            {
                Shape x = shapes[i];
                if (x.dynamic || x.body == null) continue;
                for (int j = 0; j < shapes.Count; j++)
                {
                    Shape y = shapes[j];
                    if (y.dynamic || (y.body != null && j <= i)) continue;
                    if (Eligible(x, y, out bool trigger) && trigger && x.Near(y, 0)) Overlap(x, y, current, order);
                }
            }

            Forget();
            Report(current, order);
        }

        static void Integrate(Rigidbody2D rb, float dt)
        {
            if (rb.movePosition.HasValue) { rb.position = rb.movePosition.Value; rb.movePosition = null; }
            if (rb.moveRotation.HasValue) { rb.rotation = rb.moveRotation.Value; rb.moveRotation = null; }
            Vector2 f = rb.force;
            float torque = 0;
            foreach (ConstantForce2D cf in rb.GetComponents<ConstantForce2D>())
            {
                if (!cf.enabled) continue;
                f += cf.force + Rotate(cf.relativeForce, rb.rotation);
                torque += cf.torque;
            }
            rb.force = Vector2.zero;
            float m = Mass(rb);
            Vector2 v = rb.velocity + (gravity * rb.gravityScale + f / m) * dt;
            v *= 1 / (1 + dt * Mathf.Max(0, rb.drag));
            // Angular acceleration here is the torque divided by the body's mass, and no
            // rotational inertia is used; Unity divides the torque by the body's inertia, which
            // depends on its mass and the shape of its colliders.
            float w = (rb.angularVelocity + torque / m * Mathf.Rad2Deg * dt) / (1 + dt * Mathf.Max(0, rb.angularDrag));
            rb.velocity = Constrain(rb, v);
            rb.angularVelocity = (rb.constraints & RigidbodyConstraints2D.FreezeRotation) != 0 ? 0 : w;
        }

        static Vector2 Constrain(Rigidbody2D rb, Vector2 v) => new Vector2(
            (rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0 ? 0 : v.x,
            (rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0 ? 0 : v.y);

        // A kinematic body goes where MovePosition/MoveRotation send it, or moves by its own velocity.
        static void MoveKinematic(Rigidbody2D rb, float dt)
        {
            rb.force = Vector2.zero;
            if (rb.bodyType == RigidbodyType2D.Static)
            {
                rb.movePosition = null; rb.moveRotation = null;
                rb.stepVelocity = Vector2.zero; rb.stepAngularVelocity = 0;
                return;
            }
            Vector2 v = rb.velocity;
            float w = rb.angularVelocity;
            if (rb.movePosition.HasValue)
            {
                v = (rb.movePosition.Value - rb.position) / dt;
                rb.position = rb.movePosition.Value;
                rb.movePosition = null;
            }
            else if (v != Vector2.zero) rb.position += v * dt;
            if (rb.moveRotation.HasValue)
            {
                w = Mathf.DeltaAngle(rb.rotation, rb.moveRotation.Value) / dt;
                rb.rotation = rb.moveRotation.Value;
                rb.moveRotation = null;
            }
            else if (w != 0) rb.rotation += w * dt;
            rb.stepVelocity = v;
            rb.stepAngularVelocity = w;
        }

        static bool Eligible(Shape x, Shape y, out bool trigger)
        {
            trigger = x.trigger || y.trigger;
            if (ReferenceEquals(x.col, y.col) || (x.body == null && y.body == null)) return false;
            if (x.body != null && ReferenceEquals(x.body, y.body)) return false;
            if (GetIgnoreLayerCollision(x.layer, y.layer)) return false;
            return trigger || x.dynamic || y.dynamic;
        }

        static void Overlap(Shape x, Shape y, Dictionary<long, Pair> current, List<Pair> order)
        {
            foreach (Vector2[] pa in x.pieces)
                foreach (Vector2[] pb in y.pieces)
                    if (Collide(pa, x.radius, pb, y.radius, out Contact c) && c.depth > 0)
                    {
                        Touch(x, y, true, c, Vector2.zero, current, order);
                        return;
                    }
        }

        // Pushes the dynamic side(s) out and takes out the approaching normal velocity, bounced by the materials.
        static void Solve(Shape x, Shape y, Dictionary<Rigidbody2D, List<Shape>> byBody, Dictionary<long, Pair> current, List<Pair> order)
        {
            float wa = x.dynamic ? 1 / Mass(x.body) : 0, wb = y.dynamic ? 1 / Mass(y.body) : 0;
            PhysicsMaterial2D ma = x.col.sharedMaterial ?? x.body?.sharedMaterial, mb = y.col.sharedMaterial ?? y.body?.sharedMaterial;
            float bounce = Mathf.Max(ma?.bounciness ?? 0, mb?.bounciness ?? 0);
            float friction = Mathf.Sqrt((ma?.friction ?? 0.4f) * (mb?.friction ?? 0.4f));
            foreach (Vector2[] pb in y.pieces)
                foreach (Vector2[] pa in x.pieces)
                {
                    if (!Collide(pa, x.radius, pb, y.radius, out Contact c) || c.depth <= -ContactMargin) continue;
                    Vector2 va = PointVelocity(x.body, c.point), vb = PointVelocity(y.body, c.point);
                    Touch(x, y, false, c, vb - va, current, order);
                    if (c.depth <= 0) continue;
                    Vector2 n = c.normal;
                    if (wa > 0) Move(x.body, -n * (c.depth * wa / (wa + wb)), byBody);
                    if (wb > 0) Move(y.body, n * (c.depth * wb / (wa + wb)), byBody);
                    float vn = Vector2.Dot(vb - va, n);
                    if (vn >= 0) continue;   // already separating
                    float e = -vn < velocityThreshold ? 0 : bounce;
                    float j = -(1 + e) * vn / (wa + wb);
                    Vector2 t = Perp(n);
                    float jt = Mathf.Clamp(-Vector2.Dot(vb - va, t) / (wa + wb), -friction * j, friction * j);
                    Vector2 impulse = n * j + t * jt;
                    // Contact impulses here change only the bodies' linear velocity, so a
                    // collision never makes a body spin. In Unity, an impulse applied away from
                    // the centre of mass also changes the angular velocity.
                    if (wa > 0) x.body.velocity = Constrain(x.body, x.body.velocity - impulse * wa);
                    if (wb > 0) y.body.velocity = Constrain(y.body, y.body.velocity + impulse * wb);
                }
        }

        static void Move(Rigidbody2D rb, Vector2 d, Dictionary<Rigidbody2D, List<Shape>> byBody)
        {
            d = Constrain(rb, d);
            rb.transform.position += (Vector3)d;
            foreach (Shape s in byBody[rb]) s.Offset(d);
        }

        static Vector2 PointVelocity(Rigidbody2D rb, Vector2 p)
        {
            if (rb == null || rb.bodyType == RigidbodyType2D.Static) return Vector2.zero;
            if (rb.bodyType == RigidbodyType2D.Dynamic) return rb.velocity;
            return rb.stepVelocity + Perp(p - rb.position) * (rb.stepAngularVelocity * Mathf.Deg2Rad);
        }

        static void Touch(Shape x, Shape y, bool trigger, Contact c, Vector2 relativeVelocity, Dictionary<long, Pair> current, List<Pair> order)
        {
            bool flip = x.col.GetInstanceID() > y.col.GetInstanceID();
            Shape a = flip ? y : x, b = flip ? x : y;
            long key = ((long)a.col.GetInstanceID() << 32) | (uint)b.col.GetInstanceID();
            if (!current.TryGetValue(key, out Pair p))
            {
                current[key] = p = new Pair { key = key, a = a.col, b = b.col, ba = a.body, bb = b.body, trigger = trigger, relativeVelocity = flip ? -relativeVelocity : relativeVelocity };
                order.Add(p);
            }
            p.point = c.point;
            p.normal = flip ? -c.normal : c.normal;
            p.separation = -c.depth;
        }

        // ---- callbacks: Enter/Stay for the pairs touching now, Exit for those that no longer are ----
        static void Report(Dictionary<long, Pair> current, List<Pair> order)
        {
            Dictionary<long, Pair> previous = touching;
            touching = new Dictionary<long, Pair>();
            foreach (Pair p in order)
            {
                if (!StillTouching(p)) continue;   // switched off by an earlier callback this step
                touching[p.key] = p;
                // Bodies never fall asleep in this stub, so every pair that stays in contact gets
                // a Stay message on every step. Unity does not send collision Stay messages for
                // sleeping Rigidbody2Ds.
                Deliver(p, previous.ContainsKey(p.key) ? "Stay" : "Enter");
            }
            foreach (var kv in previous)
                if (!touching.ContainsKey(kv.Key)) Deliver(kv.Value, "Exit");
        }

        static bool StillTouching(Pair p) =>
            Forgotten() && Live(p.a, out Rigidbody2D ba) && Live(p.b, out Rigidbody2D bb) && ReferenceEquals(ba, p.ba) && ReferenceEquals(bb, p.bb)
            && !GetIgnoreLayerCollision(p.a.gameObject.layer, p.b.gameObject.layer) && p.trigger == (p.a.isTrigger || p.b.isTrigger);

        static void Deliver(Pair p, string phase)
        {
            if (p.trigger)
            {
                SendTo(p.a, p.ba, "OnTrigger" + phase + "2D", p.b);
                SendTo(p.b, p.bb, "OnTrigger" + phase + "2D", p.a);
            }
            else
            {
                SendTo(p.a, p.ba, "OnCollision" + phase + "2D", Collision(p, p.b, p.bb, p.a, p.ba, -p.normal, p.relativeVelocity));
                SendTo(p.b, p.bb, "OnCollision" + phase + "2D", Collision(p, p.a, p.ba, p.b, p.bb, p.normal, -p.relativeVelocity));
            }
        }

        // For the side of "self": collider is the other one; the normal points from the other towards self.
        static Collision2D Collision(Pair p, Collider2D other, Rigidbody2D otherBody, Collider2D self, Rigidbody2D selfBody, Vector2 normal, Vector2 relativeVelocity)
        {
            // Each Collision2D carries exactly one contact point, the one from the last contact
            // recorded for the pair. In Unity, a contact between two colliders can report two
            // points, for example when two boxes rest edge to edge.
            var contact = new ContactPoint2D
            {
                point = p.point, normal = normal, separation = p.separation, relativeVelocity = relativeVelocity,
                collider = other, otherCollider = self, rigidbody = otherBody, otherRigidbody = selfBody
            };
            return new Collision2D
            {
                collider = other, otherCollider = self, rigidbody = otherBody, otherRigidbody = selfBody,
                relativeVelocity = relativeVelocity, contacts = new[] { contact }
            };
        }

        // Unity sends the message to the collider's GameObject and to its Rigidbody2D's GameObject.
        static void SendTo(Collider2D self, Rigidbody2D body, string message, object argument)
        {
            GameObject own = self.gameObject;
            if (own != null && own.activeInHierarchy)
                foreach (MonoBehaviour mb in own.GetComponents<MonoBehaviour>()) Engine.Send(mb, message, new[] { argument });
            GameObject bodyObject = body != null && !body.destroyed ? body.gameObject : null;
            if (bodyObject != null && !ReferenceEquals(bodyObject, own) && bodyObject.activeInHierarchy)
                foreach (MonoBehaviour mb in bodyObject.GetComponents<MonoBehaviour>()) Engine.Send(mb, message, new[] { argument });
        }

        // ---- geometry ----
        // Contact between two rounded convex pieces. Separated cores: the closest points. Overlapping cores: the
        // axis of least penetration among the pieces' edge normals.
        static bool Collide(Vector2[] a, float ra, Vector2[] b, float rb, out Contact c)
        {
            c = default;
            float best = float.MaxValue;
            Vector2 pa = a[0], pb = b[0];
            int ea = Edges(a), eb = Edges(b);
            for (int i = 0; i < ea; i++)
                for (int j = 0; j < eb; j++)
                {
                    ClosestPoints(a[i], a[(i + 1) % a.Length], b[j], b[(j + 1) % b.Length], out Vector2 p, out Vector2 q);
                    float d2 = (q - p).sqrMagnitude;
                    if (d2 < best) { best = d2; pa = p; pb = q; }
                }
            bool contained = (b.Length >= 3 && Contains(b, a[0])) || (a.Length >= 3 && Contains(a, b[0]));
            float reach = ra + rb + ContactMargin;
            if (!contained && best > reach * reach) return false;
            if (!contained && best > 1e-12f)
            {
                float d = Mathf.Sqrt(best);
                c.normal = (pb - pa) / d;
                c.depth = ra + rb - d;
                c.point = ((pa + c.normal * ra) + (pb - c.normal * rb)) / 2;
                return true;
            }
            float least = float.MaxValue;
            Vector2 axis = Vector2.up;
            bool any = false;
            foreach (Vector2 n in Normals(a).Concat(Normals(b)))
            {
                Project(a, n, out float amin, out float amax);
                Project(b, n, out float bmin, out float bmax);
                float plus = amax - bmin, minus = bmax - amin;
                if (plus <= minus) { if (plus < least) { least = plus; axis = n; } }
                else if (minus < least) { least = minus; axis = -n; }
                any = true;
            }
            if (!any) { least = 0; axis = (Centroid(b) - Centroid(a)).normalized; if (axis == Vector2.zero) axis = Vector2.up; }
            c.normal = axis;
            c.depth = least + ra + rb;
            c.point = Support(b, -axis);
            return true;
        }

        static int Edges(Vector2[] p) => p.Length <= 2 ? 1 : p.Length;

        static IEnumerable<Vector2> Normals(Vector2[] p)
        {
            if (p.Length < 2) yield break;
            for (int i = 0; i < (p.Length == 2 ? 1 : p.Length); i++)
            {
                Vector2 n = Perp(p[(i + 1) % p.Length] - p[i]).normalized;
                if (n != Vector2.zero) yield return n;
            }
        }

        static void Project(Vector2[] p, Vector2 n, out float min, out float max)
        {
            min = float.MaxValue; max = float.MinValue;
            foreach (Vector2 v in p) { float d = Vector2.Dot(v, n); min = Mathf.Min(min, d); max = Mathf.Max(max, d); }
        }

        static Vector2 Support(Vector2[] p, Vector2 dir)
        {
            Vector2 best = p[0];
            foreach (Vector2 v in p) if (Vector2.Dot(v, dir) > Vector2.Dot(best, dir)) best = v;
            return best;
        }

        static Vector2 Centroid(Vector2[] p)
        {
            Vector2 sum = Vector2.zero;
            foreach (Vector2 v in p) sum += v;
            return sum / p.Length;
        }

        static bool Contains(Vector2[] poly, Vector2 q)
        {
            bool pos = false, neg = false;
            for (int i = 0; i < poly.Length; i++)
            {
                float c = Cross(poly[(i + 1) % poly.Length] - poly[i], q - poly[i]);
                if (c > 1e-7f) pos = true; else if (c < -1e-7f) neg = true;
            }
            return (pos || neg) && !(pos && neg);   // a flat polygon contains nothing
        }

        // Closest points of segments p1-q1 and p2-q2 (either may be a single point).
        static void ClosestPoints(Vector2 p1, Vector2 q1, Vector2 p2, Vector2 q2, out Vector2 c1, out Vector2 c2)
        {
            Vector2 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = Vector2.Dot(d1, d1), e = Vector2.Dot(d2, d2), f = Vector2.Dot(d2, r);
            float s, t;
            if (a <= 1e-12f && e <= 1e-12f) { s = t = 0; }
            else if (a <= 1e-12f) { s = 0; t = Mathf.Clamp01(f / e); }
            else
            {
                float c = Vector2.Dot(d1, r);
                if (e <= 1e-12f) { t = 0; s = Mathf.Clamp01(-c / a); }
                else
                {
                    float b = Vector2.Dot(d1, d2), denom = a * e - b * b;
                    s = denom > 1e-12f ? Mathf.Clamp01((b * f - c * e) / denom) : 0;
                    t = (b * s + f) / e;
                    if (t < 0) { t = 0; s = Mathf.Clamp01(-c / a); }
                    else if (t > 1) { t = 1; s = Mathf.Clamp01((b - c) / a); }
                }
            }
            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
        }

        // ---- queries ----
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D hit = default;
            Vector2 dir = direction.normalized;
            if (dir == Vector2.zero || distance < 0) return hit;
            colliders.RemoveAll(c => c.destroyed);
            Forget();
            float best = distance;
            foreach (Collider2D c in colliders.ToArray())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !queriesHitTriggers) || !Live(c, out _)) continue;
                foreach (Vector2[] piece in Pieces(c, out float radius, out _))
                    if (RayPiece(origin, dir, piece, radius, out float t, out Vector2 normal) && t <= best && (hit.collider == null || t < best))
                    {
                        best = t;
                        hit = new RaycastHit2D
                        {
                            collider = c, point = origin + dir * t, centroid = origin + dir * t, normal = normal, distance = t,
                            fraction = float.IsInfinity(distance) || distance == 0 ? 0 : t / distance
                        };
                    }
            }
            return hit;
        }

        static bool RayPiece(Vector2 o, Vector2 dir, Vector2[] p, float r, out float t, out Vector2 normal)
        {
            t = float.MaxValue; normal = -dir;
            float inside = float.MaxValue;
            for (int i = 0; i < Edges(p); i++)
            {
                ClosestPoints(o, o, p[i], p[(i + 1) % p.Length], out _, out Vector2 q);
                inside = Mathf.Min(inside, (q - o).magnitude);
            }
            if (inside <= r || (p.Length >= 3 && Contains(p, o)))
            {
                if (!queriesStartInColliders) return false;
                t = 0;
                return true;
            }
            if (p.Length >= 2)
                for (int i = 0; i < (p.Length == 2 ? 1 : p.Length); i++)
                {
                    Vector2 a = p[i], b = p[(i + 1) % p.Length], n = Perp(b - a).normalized;
                    if (Vector2.Dot(n, dir) > 0) n = -n;
                    for (int side = r > 0 ? -1 : 1; side <= 1; side += 2)
                    {
                        Vector2 shift = n * (side * r);
                        Vector2 e = b - a, w = a + shift - o;
                        float denom = Cross(dir, e);
                        if (Mathf.Abs(denom) < 1e-9f) continue;
                        float s = Cross(w, e) / denom, u = Cross(w, dir) / denom;
                        if (s >= 0 && u >= 0 && u <= 1 && s < t) { t = s; normal = n; }
                    }
                }
            if (r > 0)
                foreach (Vector2 v in p)
                {
                    Vector2 m = o - v;
                    float b = Vector2.Dot(m, dir), c = Vector2.Dot(m, m) - r * r, disc = b * b - c;
                    if (disc < 0) continue;
                    float s = -b - Mathf.Sqrt(disc);
                    if (s >= 0 && s < t) { t = s; normal = (o + dir * s - v) / r; }
                }
            return t < float.MaxValue;
        }
    }
}
