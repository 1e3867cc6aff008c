// Stand-in for the Unity engine (not the engine): 2D bodies and colliders that keep state and answer queries.
// Nothing is simulated: no gravity, no motion, no contact solving.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float gravityScale = 1f;
        public bool simulated = true;

        /// <summary>
        /// Velocity changes at once and no mass is used: Impulse adds the force itself and Force
        /// adds force times Time.deltaTime. Unity applies the force in the next physics step,
        /// divided by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Centre => (Vector2) transform.position + offset;

        internal abstract Vector2 ClosestPoint(Vector2 point);

        /// <summary>Whether the segment from a to b passes through the collider's inside.</summary>
        internal abstract bool Crosses(Vector2 a, Vector2 b);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 ClosestPoint(Vector2 point)
        {
            var c = Centre;
            return new Vector2(Math.Clamp(point.x, c.x - size.x / 2, c.x + size.x / 2),
                Math.Clamp(point.y, c.y - size.y / 2, c.y + size.y / 2));
        }

        internal override bool Crosses(Vector2 a, Vector2 b)
        {
            var c = Centre;
            float enter = 0, leave = 1;
            return Slab(a.x, b.x - a.x, c.x, size.x) && Slab(a.y, b.y - a.y, c.y, size.y);

            bool Slab(float start, float delta, float centre, float width)
            {
                float min = centre - width / 2, max = centre + width / 2;
                if (Math.Abs(delta) < 1e-9f) return start > min && start < max;
                var t0 = (min - start) / delta;
                var t1 = (max - start) / delta;
                enter = Math.Max(enter, Math.Min(t0, t1));
                leave = Math.Min(leave, Math.Max(t0, t1));
                return enter < leave;
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 ClosestPoint(Vector2 point)
        {
            var away = point - Centre;
            return away.magnitude <= radius ? point : Centre + away.normalized * radius;
        }

        internal override bool Crosses(Vector2 a, Vector2 b)
        {
            var along = b - a;
            var lengthSquared = along.x * along.x + along.y * along.y;
            var c = Centre;
            var t = lengthSquared < 1e-12f ? 0 : Mathf.Clamp01(((c.x - a.x) * along.x + (c.y - a.y) * along.y) / lengthSquared);
            return Vector2.Distance(a + along * t, c) < radius;
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
    }

    public class Collision2D
    {
        private readonly ContactPoint2D _contact;

        /// <summary>As seen from self: the other's point nearest self's centre, the normal towards that centre.</summary>
        internal Collision2D(Collider2D self, Collider2D other)
        {
            collider = other;
            var point = other.ClosestPoint(self.Centre);
            _contact = new ContactPoint2D {point = point, normal = (self.Centre - point).normalized};
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        /// <summary>
        /// Every index gives the same single contact, whereas Unity returns the contact at that
        /// index.
        /// </summary>
        public ContactPoint2D GetContact(int index) => _contact;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>
        /// Gives the first enabled collider on the mask whose inside the segment crosses, in
        /// Host.Find order, whereas Unity gives the hit nearest the origin.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            new RaycastHit2D {collider = Colliders(layerMask).FirstOrDefault(c => c.Crosses(origin, origin + direction.normalized * distance))};

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders(layerMask).FirstOrDefault(c => Vector2.Distance(c.ClosestPoint(point), point) <= radius);

        private static System.Collections.Generic.IEnumerable<Collider2D> Colliders(int layerMask) =>
            Host.Find<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
    }
}
