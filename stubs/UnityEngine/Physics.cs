// A plain stand-in for the Unity engine, not Unity: colliders, bodies, contacts and the queries that the scripts make.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box: position plus or minus half the localScale.</summary>
    public class Collider : Component
    {
        internal virtual Vector3 Half => transform.localScale / 2;

        /// <summary>Whether the sphere at center overlaps this collider.</summary>
        internal virtual bool Overlaps(Vector3 center, float radius)
        {
            var gap = Vector3.zero;
            for (int i = 0; i < 3; i++)
                gap[i] = Math.Max(Math.Abs(center[i] - transform.position[i]) - Half[i], 0);
            return gap.magnitude < radius;
        }

        internal virtual bool Overlaps(Collider other)
        {
            if (other is SphereCollider sphere) return Overlaps(sphere.transform.position, sphere.Half.x);
            for (int i = 0; i < 3; i++)
                if (Math.Abs(transform.position[i] - other.transform.position[i]) >= Half[i] + other.Half[i]) return false;
            return true;
        }

        /// <summary>Whether the segment from a to b passes through this collider.</summary>
        internal virtual bool Crosses(Vector3 a, Vector3 b)
        {
            float enter = 0, exit = 1;
            for (int i = 0; i < 3; i++)
            {
                float low = transform.position[i] - Half[i], high = transform.position[i] + Half[i], d = b[i] - a[i];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (a[i] <= low || a[i] >= high) return false;
                    continue;
                }
                float t1 = (low - a[i]) / d, t2 = (high - a[i]) / d;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter < exit;
        }
    }

    public class BoxCollider : Collider { }

    /// <summary>A sphere of radius times the largest scale component.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 Half
        {
            get
            {
                var s = transform.localScale;
                var r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
                return new Vector3(r, r, r);
            }
        }

        internal override bool Overlaps(Vector3 center, float r) => (center - transform.position).magnitude < r + Half.x;

        internal override bool Overlaps(Collider other) => other.Overlaps(transform.position, Half.x);

        internal override bool Crosses(Vector3 a, Vector3 b)
        {
            var d = b - a;
            var c = transform.position - a;
            var t = Math.Clamp((c.x * d.x + c.y * d.y + c.z * d.z) / Math.Max(d.x * d.x + d.y * d.y + d.z * d.z, 1e-9f), 0, 1);
            return (a + d * t - transform.position).magnitude < Half.x;
        }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>Adds the motion; sinking into a collider from above, it stands on that collider's top.</summary>
        public void Move(Vector3 motion)
        {
            // Move only lifts the body onto a collider it sinks into from above, and it passes
            // sideways through walls. Unity's CharacterController instead stops or slides at any
            // collider in its way.
            var bottom = transform.position.y - Half.y;
            transform.position += motion;
            isGrounded = false;
            foreach (var other in Engine.All<Collider>())
            {
                var top = other.transform.position.y + other.Half.y;
                if (other.gameObject == gameObject || bottom < top - 1e-4f || !Overlaps(other)) continue;
                var p = transform.position;
                transform.position = new Vector3(p.x, top + Half.y, p.z);
                isGrounded = true;
            }
        }
    }

    /// <summary>
    /// Only velocity moves the body here, with no gravity, mass or collision response. A Unity
    /// Rigidbody by default falls under gravity and is pushed apart from colliders.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
    }

    public class Collision
    {
        internal Collision(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            On(layerMask).Any(c => c.Overlaps(position, radius));

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            On(layerMask).Any(c => c.Crosses(origin, origin + direction.normalized * maxDistance));

        static IEnumerable<Collider> On(int layerMask) => Engine.All<Collider>().Where(c => (layerMask >> c.gameObject.layer & 1) != 0);
    }
}
