// A plain stand-in for the Unity engine (not Unity's code): a small 2D physics step with boxes, triggers and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force / mass;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal Rigidbody2D body => GetComponentInParent<Rigidbody2D>();

        // overlapping or in contact with an enabled collider of another object on those layers
        public bool IsTouchingLayers(int layerMask)
        {
            var b = bounds;
            var own = body;
            return Physics2D.Active().Any(c => c != this && (own == null || c.body != own)
                && (layerMask & 1 << c.gameObject.layer) != 0 && Physics2D.Overlap(b, c.bounds, -Physics2D.contact));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        /// <summary>
        /// The box ignores the transform's scale, and rotation only turns the offset. Unity's
        /// bounds grow with scale and enclose the rotated box.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + transform.rotation * (Vector3)offset, size);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal const float contact = 0.02f;
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> pairs = new HashSet<(Collider2D, Collider2D)>();

        internal static List<Collider2D> Active() => World.objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        // strict overlap shrunk by margin (a negative margin also counts contact)
        internal static bool Overlap(Bounds a, Bounds b, float margin = 0) =>
            a.min.x < b.max.x - margin && b.min.x < a.max.x - margin && a.min.y < b.max.y - margin && b.min.y < a.max.y - margin;

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : v.y;

        internal static void Step()
        {
            var colliders = Active();
            var bodies = colliders.ToDictionary(c => c, c => c.body);
            // Only colliders without a body block movement, so bodies never collide with one
            // another here, unlike Unity, where dynamic bodies push each other.
            var solids = colliders.Where(c => !c.isTrigger && bodies[c] == null).ToList();
            foreach (var body in World.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                body.velocity += gravity * body.gravityScale * Time.deltaTime;
                var own = colliders.Where(c => !c.isTrigger && bodies[c] == body).ToList();
                Move(body, own, solids, 0, body.velocity.x * Time.deltaTime);
                Move(body, own, solids, 1, body.velocity.y * Time.deltaTime);
            }
            Triggers(colliders, bodies);
        }

        // moves along one axis and stops against solid colliders that have no body, zeroing that part of the velocity
        static void Move(Rigidbody2D body, List<Collider2D> own, List<Collider2D> solids, int axis, float d)
        {
            // A blocked move sends no OnCollisionEnter2D or any other collision message, though
            // Unity would send one.
            bool hit = false;
            foreach (var c in own)
            {
                var b = c.bounds;
                foreach (var s in solids)
                {
                    var o = s.bounds;
                    int other = 1 - axis;
                    if (Math.Min(Get(b.max, other), Get(o.max, other)) - Math.Max(Get(b.min, other), Get(o.min, other)) <= contact) continue;
                    if (d >= 0 && Get(b.max, axis) <= Get(o.min, axis) + contact && Get(o.min, axis) - Get(b.max, axis) <= d)
                    { d = Get(o.min, axis) - Get(b.max, axis); hit = true; }
                    if (d <= 0 && Get(b.min, axis) >= Get(o.max, axis) - contact && Get(o.max, axis) - Get(b.min, axis) >= d)
                    { d = Get(o.max, axis) - Get(b.min, axis); hit = true; }
                }
            }
            var p = body.position;
            if (axis == 0) { p.x += d; if (hit) body.velocity.x = 0; }
            else { p.y += d; if (hit) body.velocity.y = 0; }
            body.position = p;
        }

        // Enter, Stay and Exit to both objects of each pair with a trigger and at least one body
        static void Triggers(List<Collider2D> colliders, Dictionary<Collider2D, Rigidbody2D> bodies)
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = bodies[a], rb = bodies[b];
                    if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && Overlap(a.bounds, b.bounds))
                        now.Add((a, b));
                }
            foreach (var p in now) Message(p, pairs.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var p in pairs.Where(p => !now.Contains(p)).ToList()) Message(p, "OnTriggerExit2D");
            pairs = now;
        }

        static void Message((Collider2D a, Collider2D b) p, string message)
        {
            if (p.a.destroyed || p.b.destroyed) return;
            foreach (var m in p.a.gameObject.components.OfType<MonoBehaviour>().ToArray()) World.Send(m, message, p.b);
            foreach (var m in p.b.gameObject.components.OfType<MonoBehaviour>().ToArray()) World.Send(m, message, p.a);
        }

        // the nearest enabled collider on those layers that the segment meets (from inside: distance 0)
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float len = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            var dir = len > 0 ? direction / len : direction;
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (var c in Active().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float near = 0, far = distance;
                var b = c.bounds;
                for (int axis = 0; axis < 2 && near <= far; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? dir.x : dir.y;
                    float lo = Get(b.min, axis), hi = Get(b.max, axis);
                    if (Math.Abs(v) < 1e-9f) { if (o < lo || o > hi) far = -1; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < best) { best = near; hit = new RaycastHit2D { collider = c, distance = near }; }
            }
            return hit;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var d = end - start;
            return Raycast(start, d, MathF.Sqrt(d.x * d.x + d.y * d.y), layerMask);
        }
    }
}
