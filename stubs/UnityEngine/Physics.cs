// Stand-in for the Unity engine's physics (UnityEngine): box colliders and triggers, sphere overlap,
// line casts and rigidbody velocity. Boxes stay aligned with the world axes; there is no gravity
// and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 Min { get { return transform.position; } }
        internal virtual Vector3 Max { get { return transform.position; } }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
        }

        internal float DistanceTo(Vector3 p)
        {
            Vector3 a = Min, b = Max;
            Vector3 closest = new Vector3(Mathf.Clamp(p.x, a.x, b.x), Mathf.Clamp(p.y, a.y, b.y), Mathf.Clamp(p.z, a.z, b.z));
            return Vector3.Distance(p, closest);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Only the center follows the rotation, and size ignores the transform's scale, while
        /// Unity's box scales with the object.
        /// </summary>
        internal override Vector3 Min { get { return transform.position + transform.rotation * center - size / 2; } }
        internal override Vector3 Max { get { return transform.position + transform.rotation * center + size / 2; } }
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        /// <summary>A force over one physics step of 0.02 s.</summary>
        public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Colliders()
        {
            return Engine.ActiveObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => c.DistanceTo(position) <= radius).ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end)
        {
            RaycastHit hit;
            // A mask of -1 takes every layer here; Unity's Linecast without a mask leaves out the
            // Ignore Raycast layer.
            return Linecast(start, end, out hit, -1);
        }

        /// <summary>The first collider on the mask's layers that the segment enters; one the segment starts in is passed.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            Vector3 d = end - start;
            foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float enter = Enter(start, d, c.Min, c.Max);
                if (enter > 0 && enter <= 1 && enter < best)
                {
                    best = enter;
                    hitInfo.transform = c.transform;
                }
            }
            return best <= 1;
        }

        // Where, as a fraction of d, the segment enters the box; -1 when it misses or starts inside.
        static float Enter(Vector3 s, Vector3 d, Vector3 min, Vector3 max)
        {
            float near = float.MinValue, far = float.MaxValue;
            float[] sv = { s.x, s.y, s.z }, dv = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dv[i]) < 1e-8f)
                {
                    if (sv[i] < lo[i] || sv[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - sv[i]) / dv[i], t2 = (hi[i] - sv[i]) / dv[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && far >= 0 ? near : -1;
        }
    }
}
