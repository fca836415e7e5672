// Stand-in for the Unity engine (UnityEngine): 2D colliders placed by their transforms, raycasts, falling bodies and triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal bool trigger;
        internal Vector2 off;
        public bool isTrigger { get { return trigger; } set { trigger = value; } }
        public Vector2 offset { get { return off; } set { off = value; } }
        internal virtual Vector2[] LocalShape { get { return new Vector2[0]; } }
        internal virtual bool Closed { get { return true; } }
        internal Vector2[] WorldShape()
        {
            return LocalShape.Select(p => (Vector2)transform.TransformPoint(new Vector3(p.x + off.x, p.y + off.y, 0))).ToArray();
        }
        internal Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        public bool OverlapPoint(Vector2 point) { return Closed && Geometry.Inside(WorldShape(), point); }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        internal Vector2 sz = new Vector2(1, 1);
        public Vector2 size { get { return sz; } set { sz = value; } }
        internal override Vector2[] LocalShape
        {
            get
            {
                float x = sz.x / 2, y = sz.y / 2;
                return new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) };
            }
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        internal Vector2[] pts = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        public Vector2[] points { get { return pts.ToArray(); } set { pts = value.ToArray(); } }
        internal override Vector2[] LocalShape { get { return pts; } }
    }

    public sealed class EdgeCollider2D : Collider2D
    {
        internal Vector2[] pts = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        public Vector2[] points { get { return pts.ToArray(); } set { pts = value.ToArray(); } }
        internal override Vector2[] LocalShape { get { return pts; } }
        internal override bool Closed { get { return false; } }
    }

    public enum CollisionDetectionMode2D { Discrete = 0, Continuous = 1 }

    public sealed class Rigidbody2D : Component
    {
        internal bool kinematic;
        internal float gravity = 1;
        [NonSerialized] internal float velocityY;
        [NonSerialized] internal HashSet<Collider2D> touching = new HashSet<Collider2D>();
        public bool isKinematic
        {
            get { return kinematic; }
            set { kinematic = value; if (value) { velocityY = 0; touching.Clear(); } }
        }
        public float gravityScale { get { return gravity; } set { gravity = value; } }
        public bool freezeRotation { get; set; }
        public CollisionDetectionMode2D collisionDetectionMode { get; set; }
    }

    public struct RaycastHit2D
    {
        internal Collider2D col;
        internal Vector2 at;
        internal float dist;
        public Vector2 point { get { return at; } }
        public float distance { get { return dist; } }
        public Collider2D collider { get { return col; } }
        public Transform transform { get { return col != null ? col.transform : null; } }
    }

    public class Physics2D
    {
        internal const int DefaultRaycastLayers = ~(1 << 2);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            return RaycastAll(origin, direction, distance, DefaultRaycastLayers);
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 dir = len > 0 ? new Vector2(direction.x / len, direction.y / len) : Vector2.zero;
            float d = float.IsInfinity(distance) ? 1e6f : distance;
            return Cast(origin, new Vector2(origin.x + dir.x * d, origin.y + dir.y * d), layerMask);
        }
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask) { return Cast(start, end, layerMask); }

        static RaycastHit2D[] Cast(Vector2 a, Vector2 b, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Host.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2[] shape = c.WorldShape();
                if (!Geometry.BoxMeets(shape, a, b)) continue;
                if (c.Closed && Geometry.Inside(shape, a)) { hits.Add(new RaycastHit2D { col = c, at = a, dist = 0 }); continue; }
                float t = Geometry.FirstCrossing(shape, c.Closed, a, b);
                if (t <= 1f)
                {
                    Vector2 p = new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
                    hits.Add(new RaycastHit2D { col = c, at = p, dist = Vector3.Distance(a, p) });
                }
            }
            return hits.OrderBy(h => h.dist).ThenBy(h => h.col.transform.position.z).ToArray();
        }

        /// <summary>One physics step: bodies that are not kinematic fall, and new overlaps with triggers send OnTriggerEnter2D.</summary>
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = null;
            foreach (Rigidbody2D body in Host.Components<Rigidbody2D>().ToList())
            {
                if (body.kinematic || body.destroyed) continue;
                if (colliders == null) colliders = Host.Colliders().ToList();
                body.velocityY -= 9.81f * body.gravity * dt;
                var own = colliders.Where(c => c.attachedRigidbody == body).ToList();
                Fall(body, own, colliders, body.velocityY * dt);
                var now = new HashSet<Collider2D>();
                foreach (Collider2D other in colliders)
                {
                    if (own.Contains(other)) continue;
                    if (own.Any(mine => (mine.trigger || other.trigger) && Touch(mine, other))) now.Add(other);
                }
                foreach (Collider2D other in now.Where(o => !body.touching.Contains(o)).ToList())
                {
                    if (body.kinematic || body.destroyed) break;
                    Collider2D mine = own.FirstOrDefault();
                    Host.Send(body.gameObject, "OnTriggerEnter2D", other);
                    if (mine != null) Host.Send(other.gameObject, "OnTriggerEnter2D", mine);
                }
                if (!body.kinematic) body.touching = now;
            }
        }

        /// <summary>Moves a falling body down in small steps; it rests where a solid collider of its own meets a new solid one.</summary>
        static void Fall(Rigidbody2D body, List<Collider2D> own, List<Collider2D> colliders, float dy)
        {
            var solidOwn = own.Where(c => !c.trigger).ToList();
            var solid = colliders.Where(c => !c.trigger && !own.Contains(c)).ToList();
            var before = new HashSet<Collider2D>(solid.Where(o => solidOwn.Any(m => Touch(m, o))));
            int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(dy) / 0.25f));
            for (int i = 0; i < steps; i++)
            {
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x, p.y + dy / steps, p.z);
                if (solid.Any(o => !before.Contains(o) && solidOwn.Any(m => Touch(m, o))))
                {
                    body.transform.position = p;
                    body.velocityY = 0;
                    return;
                }
            }
        }
        static bool Touch(Collider2D a, Collider2D b) { return Geometry.Overlap(a.WorldShape(), a.Closed, b.WorldShape(), b.Closed); }
    }

    static class Geometry
    {
        internal static bool BoxMeets(Vector2[] shape, Vector2 a, Vector2 b)
        {
            float x0 = float.MaxValue, x1 = float.MinValue, y0 = float.MaxValue, y1 = float.MinValue;
            foreach (Vector2 p in shape) { x0 = Math.Min(x0, p.x); x1 = Math.Max(x1, p.x); y0 = Math.Min(y0, p.y); y1 = Math.Max(y1, p.y); }
            return Math.Max(a.x, b.x) >= x0 && Math.Min(a.x, b.x) <= x1 && Math.Max(a.y, b.y) >= y0 && Math.Min(a.y, b.y) <= y1;
        }

        internal static bool Inside(Vector2[] poly, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
                    p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            return inside;
        }

        /// <summary>The fraction along a-b of the first crossing with the shape's edges, or a value above 1.</summary>
        internal static float FirstCrossing(Vector2[] shape, bool closed, Vector2 a, Vector2 b)
        {
            float best = 2f;
            int n = closed ? shape.Length : shape.Length - 1;
            for (int i = 0; i < n; i++)
            {
                float t = Cross(a, b, shape[i], shape[(i + 1) % shape.Length]);
                if (t < best) best = t;
            }
            return best;
        }
        static float Cross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float rx = b.x - a.x, ry = b.y - a.y, sx = d.x - c.x, sy = d.y - c.y;
            float den = rx * sy - ry * sx;
            if (Math.Abs(den) < 1e-9f) return 2f;
            float t = ((c.x - a.x) * sy - (c.y - a.y) * sx) / den;
            float u = ((c.x - a.x) * ry - (c.y - a.y) * rx) / den;
            return t >= 0 && t <= 1 && u >= 0 && u <= 1 ? t : 2f;
        }
        internal static bool Overlap(Vector2[] a, bool aClosed, Vector2[] b, bool bClosed)
        {
            int na = aClosed ? a.Length : a.Length - 1;
            for (int i = 0; i < na; i++)
                if (FirstCrossing(b, bClosed, a[i], a[(i + 1) % a.Length]) <= 1f) return true;
            return (aClosed && b.Length > 0 && Inside(a, b[0])) || (bClosed && a.Length > 0 && Inside(b, a[0]));
        }
    }
}
