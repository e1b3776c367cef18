// Stand-in for the game engine's physics (UnityEngine): plain bodies, sphere and box colliders, raycasts and trigger entry, written from what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    // Moves by its velocity each physics step unless kinematic; no gravity, no contacts.
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        // World shape: a sphere (centre, radius) or an axis-aligned box (centre, half size).
        internal virtual bool Shape(out Vector3 c, out Vector3 half, out float radius) { c = half = Vector3.zero; radius = 0; return false; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override bool Shape(out Vector3 c, out Vector3 half, out float r)
        {
            Vector3 s = transform.lossyScale;
            c = transform.PointToWorld(center); half = Vector3.zero;
            r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return true;
        }
    }

    // Rotation is ignored: the box is taken axis-aligned in the world.
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override bool Shape(out Vector3 c, out Vector3 half, out float r)
        {
            Vector3 s = transform.lossyScale;
            c = transform.PointToWorld(center); r = -1;
            half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
            return true;
        }
    }

    public class Collision { }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        /// <summary>
        /// This is always the collider's own transform here, unlike Unity, which gives the
        /// transform of the collider's attached Rigidbody when there is one.
        /// </summary>
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() => touching.Clear();

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (Component c in Engine.components)
                if (c is Collider k && !k.destroyed && k.enabled && k.go.Live) list.Add(k);
            return list;
        }

        // The nearest enabled collider (triggers too) of an active object; a collider the ray starts inside is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = default;
            Vector3 o = ray.origin, d = ray.direction.normalized;
            if (d.sqrMagnitude == 0) return false;
            float best = maxDistance;
            foreach (Collider k in LiveColliders())
            {
                if (!k.Shape(out Vector3 c, out Vector3 h, out float r)) continue;
                float t = r >= 0 ? RaySphere(o, d, c, r) : RayBox(o, d, c - h, c + h);
                if (t >= 0 && t <= best) { best = t; hitInfo = new RaycastHit { point = o + d * t, distance = t, collider = k }; }
            }
            return hitInfo.collider != null;
        }

        static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 oc = o - c;
            float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - r * r, disc = b * b - cc;
            if (cc < 0 || disc < 0) return -1;
            return -b - Mathf.Sqrt(disc);
        }

        static float RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Mathf.Abs(di) < 1e-12f) { if (oi < lo || oi > hi) return -1; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
            }
            return tmin <= tmax && tmin >= 0 ? tmin : -1;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (!a.Shape(out Vector3 ca, out Vector3 ha, out float ra) || !b.Shape(out Vector3 cb, out Vector3 hb, out float rb)) return false;
            if (ra >= 0 && rb >= 0) return (ca - cb).sqrMagnitude < (ra + rb) * (ra + rb);
            if (ra >= 0 || rb >= 0)
            {
                Vector3 sc = ra >= 0 ? ca : cb, bc = ra >= 0 ? cb : ca, bh = ra >= 0 ? hb : ha;
                float sr = ra >= 0 ? ra : rb;
                Vector3 p = new Vector3(Mathf.Clamp(sc.x, bc.x - bh.x, bc.x + bh.x), Mathf.Clamp(sc.y, bc.y - bh.y, bc.y + bh.y), Mathf.Clamp(sc.z, bc.z - bh.z, bc.z + bh.z));
                return (p - sc).sqrMagnitude < sr * sr;
            }
            return Mathf.Abs(ca.x - cb.x) < ha.x + hb.x && Mathf.Abs(ca.y - cb.y) < ha.y + hb.y && Mathf.Abs(ca.z - cb.z) < ha.z + hb.z;
        }

        // Bodies move, then pairs that begin to overlap (one a trigger) get OnTriggerEnter on both objects.
        internal static void Step(float dt)
        {
            foreach (Component c in Engine.components.ToArray())
                if (c is Rigidbody rb && !rb.destroyed && !rb.isKinematic && rb.go.Live)
                    rb.transform.position += rb.velocity * dt;

            List<Collider> all = LiveColliders();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Any overlapping pair with a trigger counts here, unlike Unity, which also
                    // needs a Rigidbody on at least one of the two; OnTriggerStay and
                    // OnTriggerExit are never sent in this stub.
                    if ((!a.isTrigger && !b.isTrigger) || a.go == b.go || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Tell(a, b);
                Tell(b, a);
            }
        }

        static void Tell(Collider self, Collider other)
        {
            if (!self || !self.go.Live || !other) return;
            foreach (Component c in self.go.components.ToArray())
                if (!c.destroyed) Engine.Send(c, "OnTriggerEnter", other);
        }
    }
}
