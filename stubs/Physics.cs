// Stand-in for Unity's physics, plain: bodies move by their velocity each fixed step, and colliders
// that begin to overlap get OnTriggerEnter2D / OnCollisionEnter2D (or OnTriggerEnter in 3D) once,
// until they part. No solver pushes bodies apart.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public bool simulated = true;
        Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }

        internal void Step(float dt)
        {
            velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    /// <summary>A shape in world space: a circle, an upright box, or segments.</summary>
    internal struct Shape
    {
        public Vector2 center, min, max;
        public float radius;
        public Vector2[] points;
        public bool box;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal abstract Shape WorldShape();

        public Bounds bounds
        {
            get
            {
                Shape s = WorldShape();
                if (s.points != null)
                {
                    s.min = s.max = s.points[0];
                    foreach (Vector2 p in s.points)
                    {
                        s.min = new Vector2(Math.Min(s.min.x, p.x), Math.Min(s.min.y, p.y));
                        s.max = new Vector2(Math.Max(s.max.x, p.x), Math.Max(s.max.y, p.y));
                    }
                }
                else if (!s.box) return new Bounds(s.center, new Vector3(2 * s.radius, 2 * s.radius));
                return new Bounds((s.min + s.max) / 2, s.max - s.min);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return new Shape { center = transform.TransformPoint(offset), radius = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Shape WorldShape()
        {
            Vector2 c = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2;
            // An upright box whose size follows scale but not rotation; Unity's box collider turns
            // with the transform.
            return new Shape { box = true, center = c, min = c - half, max = c + half };
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        internal override Shape WorldShape() =>
            new Shape { points = Array.ConvertAll(points, p => (Vector2)transform.TransformPoint(p + offset)) };
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Object, Object)> contacts = new HashSet<(Object, Object)>();

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Engine.Find<Rigidbody2D>(false))
                if (body.simulated) body.Step(dt);
            var colliders = Engine.Find<Collider2D>(false).FindAll(c => c.enabled && (c.attachedRigidbody == null || c.attachedRigidbody.simulated));
            var shapes = new Dictionary<Collider2D, Shape>();
            foreach (Collider2D c in colliders) shapes[c] = c.WorldShape();
            Contacts(colliders, c => c.attachedRigidbody, (a, b) => Overlap(shapes[a], shapes[b]), contacts, (a, b) =>
            {
                bool trigger = a.isTrigger || b.isTrigger;
                // Only enter messages, sent to the collider's own GameObject; Unity also sends
                // Stay and Exit messages and delivers them to the attached Rigidbody2D's
                // GameObject too.
                if (trigger) Engine.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                else Engine.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
            });
        }

        /// <summary>Tracks overlapping pairs with a body between them and reports each new one to both sides.</summary>
        internal static void Contacts<T>(List<T> colliders, Func<T, Component> body, Func<T, T, bool> overlap,
            HashSet<(Object, Object)> known, Action<T, T> enter) where T : Component
        {
            var now = new HashSet<(Object, Object)>();
            var begun = new List<(T, T)>();
            List<Component> bodies = colliders.ConvertAll(c => body(c));
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    T a = colliders[i], b = colliders[j];
                    Component ba = bodies[i], bb = bodies[j];
                    if ((ba == null && bb == null) || (ba != null && ba == bb) || !overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!known.Contains((a, b)) && !known.Contains((b, a))) begun.Add((a, b));
                }
            known.Clear();
            known.UnionWith(now);
            foreach (var (a, b) in begun)
            {
                if (a && a.gameObject.activeInHierarchy && b) enter(a, b);
                if (b && b.gameObject.activeInHierarchy && a) enter(b, a);
            }
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.points != null && b.points == null) return Overlap(b, a);
            if (b.points != null)
            {
                for (int i = 0; i + 1 < b.points.Length; i++)
                    if (SegmentHits(a, b.points[i], b.points[i + 1])) return true;
                return false;
            }
            if (a.box && b.box) return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
            if (a.box) return Overlap(b, a);
            if (b.box) return (Clamp(a.center, b.min, b.max) - a.center).magnitude < a.radius;
            return (a.center - b.center).magnitude < a.radius + b.radius;
        }

        static Vector2 Clamp(Vector2 p, Vector2 min, Vector2 max) =>
            new Vector2(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y));

        static bool SegmentHits(Shape s, Vector2 p, Vector2 q)
        {
            if (s.points != null)
            {
                for (int i = 0; i + 1 < s.points.Length; i++)
                    if (Cross(s.points[i], s.points[i + 1], p, q)) return true;
                return false;
            }
            if (!s.box)
            {
                Vector2 d = q - p;
                float t = d.sqrMagnitude == 0 ? 0 : Mathf.Clamp01(Vector2.Dot(s.center - p, d) / d.sqrMagnitude);
                return (p + d * t - s.center).magnitude < s.radius;
            }
            if (Clamp(p, s.min, s.max) == p || Clamp(q, s.min, s.max) == q) return true;
            Vector2 c1 = s.min, c2 = new Vector2(s.max.x, s.min.y), c3 = s.max, c4 = new Vector2(s.min.x, s.max.y);
            return Cross(p, q, c1, c2) || Cross(p, q, c2, c3) || Cross(p, q, c3, c4) || Cross(p, q, c4, c1);
        }

        static float Side(Vector2 a, Vector2 b, Vector2 c) => (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
        static bool Cross(Vector2 p1, Vector2 p2, Vector2 q1, Vector2 q2) =>
            Side(p1, p2, q1) * Side(p1, p2, q2) <= 0 && Side(q1, q2, p1) * Side(q1, q2, p2) <= 0;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        Vector3 acceleration;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Acceleration) acceleration += force;
            else if (mode == ForceMode.Force) acceleration += force / mass;
            else velocity += mode == ForceMode.Impulse ? force / mass : force;
        }

        internal void Step(float dt)
        {
            velocity += ((useGravity ? Physics.gravity : Vector3.zero) + acceleration) * dt;
            acceleration = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    /// <summary>3D colliders as far as the scripts need them: a box or a sphere, triggers only report.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Bounds WorldBounds() => new Bounds(transform.TransformPoint(center), Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// An axis-aligned box that ignores rotation; Unity's box collider rotates with the
        /// transform.
        /// </summary>
        internal override Bounds WorldBounds() => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// Scales by the x scale alone; Unity scales the sphere by the largest absolute scale of x,
        /// y and z.
        /// </summary>
        internal float WorldRadius => radius * Math.Abs(transform.lossyScale.x);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Object, Object)> contacts = new HashSet<(Object, Object)>();

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.Find<Rigidbody>(false)) body.Step(dt);
            var colliders = Engine.Find<Collider>(false).FindAll(c => c.enabled);
            Physics2D.Contacts(colliders, c => c.attachedRigidbody, Overlap, contacts, (a, b) =>
            {
                // Only trigger pairs get a message, and only OnTriggerEnter; Unity also sends
                // OnCollisionEnter for solid contacts, plus Stay and Exit messages.
                if (a.isTrigger || b.isTrigger) Engine.SendToObject(a.gameObject, "OnTriggerEnter", b);
            });
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider && !(b is SphereCollider)) return Overlap(b, a);
            Bounds ba = a.WorldBounds(), bb = b.WorldBounds();
            if (!(b is SphereCollider sb))
                return ba.min.x <= bb.max.x && bb.min.x <= ba.max.x && ba.min.y <= bb.max.y && bb.min.y <= ba.max.y
                    && ba.min.z <= bb.max.z && bb.min.z <= ba.max.z;
            Vector3 p = a is SphereCollider ? ba.center : new Vector3(Mathf.Clamp(bb.center.x, ba.min.x, ba.max.x),
                Mathf.Clamp(bb.center.y, ba.min.y, ba.max.y), Mathf.Clamp(bb.center.z, ba.min.z, ba.max.z));
            return (p - bb.center).magnitude < sb.WorldRadius + ((a as SphereCollider)?.WorldRadius ?? 0);
        }
    }
}
