// Stand-in for Unity's engine API: box colliders, raycasts and trigger events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal virtual Vector3 Center => Vector3.zero;
        internal virtual Vector3 Size => Vector3.one;

        // The oriented box in world space: centre, rotation, half extents, bounding radius.
        internal Vector3 c, h;
        internal Quaternion q;
        internal float radius;
        internal void Pose()
        {
            var t = transform;
            var s = t.lossyScale;
            c = t.Point(Center);
            q = t.rotation;
            h = Vector3.Scale(new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), Size) * 0.5f;
            radius = h.magnitude;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 Center => center;
        internal override Vector3 Size => size;
    }

    // Taken as a unit box.
    public class MeshCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Transform transform => collider is null ? null : collider.transform;
    }

    public static class Physics
    {
        const float Tolerance = 0.01f;
        static HashSet<long> touching = new HashSet<long>();

        static List<Collider> Colliders() => Host.Scene().SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        // Nearest hit; skips layer 2 (Ignore Raycast), layers outside the mask and any box that holds the origin.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (var col in Colliders())
            {
                int layer = col.gameObject.layer;
                // Layer 2 is skipped even when the mask includes it, unlike Unity, which hits it
                // if an explicit mask names that layer.
                if (layer == 2 || (layerMask & 1 << layer) == 0) continue;
                col.Pose();
                var inv = Quaternion.Inverse(col.q);
                Vector3 o = inv * (ray.origin - col.c), d = inv * ray.direction;
                if (Math.Abs(o.x) < col.h.x && Math.Abs(o.y) < col.h.y && Math.Abs(o.z) < col.h.z) continue;
                float near = 0, far = best;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f) { if (Math.Abs(o[i]) > col.h[i]) near = float.PositiveInfinity; continue; }
                    float t1 = (-col.h[i] - o[i]) / d[i], t2 = (col.h[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = col, distance = near, point = ray.origin + ray.direction * near };
            }
            return hitInfo.collider is object;
        }

        // One physics step a frame: OnTriggerEnter on the first frame two boxes touch, OnTriggerStay after.
        internal static void Step()
        {
            var cols = Colliders();
            var listens = cols.Select(c => c.gameObject.comps.OfType<MonoBehaviour>()
                .Any(m => Host.Method(m.GetType(), "OnTriggerEnter") is object || Host.Method(m.GetType(), "OnTriggerStay") is object)).ToArray();
            foreach (var c in cols) c.Pose();
            var now = new HashSet<long>();
            var events = new List<(Collider, Collider, bool)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // No Rigidbody is needed on either box, unlike Unity, where trigger events
                    // need one; a pair is only tested when at least one side is a trigger and has
                    // a script with a handler.
                    if (!(a.isTrigger || b.isTrigger) || !(listens[i] || listens[j]) || ReferenceEquals(a.gameObject, b.gameObject) || !Touch(a, b)) continue;
                    long key = (long)Math.Min(a.id, b.id) << 32 | (uint)Math.Max(a.id, b.id);
                    now.Add(key);
                    events.Add((a, b, touching.Contains(key)));
                }
            touching = now;
            // Only Enter and Stay are ever sent; a pair that stops touching just drops out of the
            // set, with no OnTriggerExit as Unity would send.
            foreach (var (a, b, stay) in events)
            {
                string message = stay ? "OnTriggerStay" : "OnTriggerEnter";
                Send(a, b, message);
                Send(b, a, message);
            }
        }

        // As in Unity, trigger messages reach disabled scripts too.
        static void Send(Collider to, Collider other, string message)
        {
            if (to.destroyed || other.destroyed) return;
            foreach (var m in to.gameObject.comps.OfType<MonoBehaviour>().ToList()) m.Send(message, other);
        }

        // Separating-axis test of two oriented boxes.
        static bool Touch(Collider a, Collider b)
        {
            var d = b.c - a.c;
            if (d.magnitude > a.radius + b.radius + Tolerance) return false;
            Vector3[] ax = Axes(a.q), bx = Axes(b.q);
            foreach (var axis in ax.Concat(bx).Concat(from u in ax from v in bx select Vector3.Cross(u, v)))
            {
                if (axis.sqrMagnitude < 1e-6f) continue;
                var n = axis.normalized;
                if (Math.Abs(Vector3.Dot(d, n)) > Extent(a.h, ax, n) + Extent(b.h, bx, n) + Tolerance) return false;
            }
            return true;
        }

        static Vector3[] Axes(Quaternion q) => new[] { q * Vector3.right, q * Vector3.up, q * Vector3.forward };
        static float Extent(Vector3 h, Vector3[] ax, Vector3 n) =>
            h.x * Math.Abs(Vector3.Dot(ax[0], n)) + h.y * Math.Abs(Vector3.Dot(ax[1], n)) + h.z * Math.Abs(Vector3.Dot(ax[2], n));

        internal static void Clear() => touching.Clear();
    }
}
