// Stand-in for Unity's 2D physics queries: colliders (box, circle, polygon), Physics2D.Raycast and trigger contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        /// <summary>The shape's outline in world space (closed); none for a collider of no known shape.</summary>
        internal virtual Vector2[] WorldOutline() { return new Vector2[0]; }
    }

    /// <summary>A body: colliders on it and its children answer for it in hits.</summary>
    public class Rigidbody2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2[] WorldOutline()
        {
            float hx = size.x / 2f, hy = size.y / 2f;
            return new Vector2[]
            {
                transform.TransformPoint(offset + new Vector2(-hx, -hy)),
                transform.TransformPoint(offset + new Vector2(hx, -hy)),
                transform.TransformPoint(offset + new Vector2(hx, hy)),
                transform.TransformPoint(offset + new Vector2(-hx, hy)),
            };
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>A twelve-sided outline, for overlaps.</summary>
        internal override Vector2[] WorldOutline()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
            Vector2 centre = transform.TransformPoint(offset);
            return Enumerable.Range(0, 12).Select(i => centre + new Vector2((float)System.Math.Cos(i * System.Math.PI / 6), (float)System.Math.Sin(i * System.Math.PI / 6)) * r).ToArray();
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override Vector2[] WorldOutline()
        {
            Vector2[] world = new Vector2[points.Length];
            for (int i = 0; i < points.Length; i++) world[i] = transform.TransformPoint(offset + points[i]);
            return world;
        }
    }

    public struct Ray2D
    {
        public Vector2 origin;
        private Vector2 dir;

        public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; dir = direction.normalized; }

        public Vector2 direction { get { return dir; } }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Vector2 normal;
        public float distance;
        public Collider2D collider;

        /// <summary>The hit collider's Rigidbody2D object when it has one (a body of several colliders), else the collider's.</summary>
        public Transform transform { get { return collider == null ? null : collider.GetComponentInParent<Rigidbody2D>() != null ? collider.GetComponentInParent<Rigidbody2D>().transform : collider.transform; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>
        /// The nearest enabled collider on an active object in the mask that the ray meets within the distance.
        /// A ray starting inside a collider hits it at distance 0 with the normal against the ray, as Unity's default.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 d = direction.normalized;
            if (d == Vector2.zero) return best;
            if (distance < 0f) distance = 0f;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t;
                Vector2 normal;
                if (!Intersect(c, origin, d, out t, out normal) || t > distance) continue;
                if (best.collider != null && t >= best.distance) continue;
                best.collider = c;
                best.distance = t;
                best.point = origin + d * t;
                best.normal = normal;
            }
            return best;
        }

        private static bool Intersect(Collider2D c, Vector2 o, Vector2 d, out float t, out Vector2 normal)
        {
            t = 0f;
            normal = -d;
            CircleCollider2D circle = c as CircleCollider2D;
            if (circle != null)
            {
                Vector3 s = c.transform.lossyScale;
                float r = circle.radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
                Vector2 centre = c.transform.TransformPoint(c.offset);
                Vector2 m = o - centre;
                float cc = Vector2.Dot(m, m) - r * r;
                if (cc <= 0f) return true;
                float b = Vector2.Dot(m, d);
                float disc = b * b - cc;
                if (b > 0f || disc < 0f) return false;
                t = -b - (float)System.Math.Sqrt(disc);
                normal = (o + d * t - centre).normalized;
                return true;
            }

            Vector2[] poly = c.WorldOutline();
            if (poly.Length < 3) return false;
            if (Contains(poly, o)) return true;
            bool found = false;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 a = poly[i], e = poly[(i + 1) % poly.Length] - a;
                float den = Cross(d, e);
                if (System.Math.Abs(den) < 1e-9f) continue;
                Vector2 ao = a - o;
                float ti = Cross(ao, e) / den, u = Cross(ao, d) / den;
                if (ti < 0f || u < 0f || u > 1f || (found && ti >= t)) continue;
                found = true;
                t = ti;
                Vector2 n = new Vector2(e.y, -e.x).normalized;
                normal = Vector2.Dot(n, d) > 0f ? -n : n;
            }
            return found;
        }

        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The physics step: a trigger collider on a body (a Rigidbody2D, as a moving trigger has) that starts to overlap
        /// another collider sends OnTriggerEnter2D to the scripts of both objects, each with the other's collider.
        /// </summary>
        internal static void Simulate()
        {
            List<Collider2D> live = Object.FindObjectsOfType<Collider2D>().Where(c => c.gameObject.activeInHierarchy).ToList();
            // Only triggers that have a Rigidbody2D in their parents are tested; Unity also
            // reports a trigger with no body when a collider with a body enters it.
            List<Collider2D> triggers = live.Where(c => c.isTrigger && c.GetComponentInParent<Rigidbody2D>() != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Each outline once a step, and none when no trigger moves.
            Dictionary<Collider2D, Vector2[]> outlines = triggers.Count == 0 ? null : live.ToDictionary(c => c, c => c.WorldOutline());
            foreach (Collider2D t in triggers)
                foreach (Collider2D o in live)
                {
                    // No layer collision settings are checked here, unlike Unity, which sends no
                    // trigger message between layers set not to collide.
                    if (o == t || !t.gameObject.activeInHierarchy || !o.gameObject.activeInHierarchy || !Overlaps(outlines[t], outlines[o])) continue;
                    now.Add((t, o));
                    if (contacts.Contains((t, o))) continue;
                    foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.CallLifecycle(mb, "OnTriggerEnter2D", o);
                    foreach (MonoBehaviour mb in o.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.CallLifecycle(mb, "OnTriggerEnter2D", t);
                }
            // Pairs that no longer overlap just drop out of the set, so no OnTriggerStay2D or
            // OnTriggerExit2D is ever sent, unlike Unity, which sends both.
            contacts = now;
        }

        private static bool Overlaps(Vector2[] a, Vector2[] b)
        {
            if (a.Length < 3 || b.Length < 3) return false;
            if (Contains(a, b[0]) || Contains(b, a[0])) return true;
            for (int i = 0; i < a.Length; i++)
                for (int j = 0; j < b.Length; j++)
                {
                    Vector2 p = a[i], r = a[(i + 1) % a.Length] - p, q = b[j], s = b[(j + 1) % b.Length] - q;
                    float den = Cross(r, s);
                    if (System.Math.Abs(den) < 1e-9f) continue;
                    float t = Cross(q - p, s) / den, u = Cross(q - p, r) / den;
                    if (t >= 0f && t <= 1f && u >= 0f && u <= 1f) return true;
                }
            return false;
        }

        private static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }

        private static bool Contains(Vector2[] poly, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                if ((poly[i].y > p.y) != (poly[j].y > p.y)
                    && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            }
            return inside;
        }
    }
}
