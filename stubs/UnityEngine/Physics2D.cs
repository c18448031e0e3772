// Stand-in for Unity's 2D physics: not Unity. Bodies move by their velocity unless frozen; box colliders
// that start or stop overlapping send trigger or collision messages to both objects; no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3,
        FreezeAll = 7,
    }

    public sealed class Rigidbody2D : Component
    {
        [SerializeField] private RigidbodyConstraints2D bodyConstraints;

        /// <summary>
        /// Velocity changes only when code sets it: there is no gravity and no collision response
        /// here, unlike Unity's dynamic bodies.
        /// </summary>
        public Vector2 velocity { get; set; }
        public RigidbodyConstraints2D constraints { get => bodyConstraints; set => bodyConstraints = value; }
    }

    public class Collider2D : Behaviour
    {
        [SerializeField] private bool trigger;
        [SerializeField] private Vector2 colliderOffset;

        public bool isTrigger { get => trigger; set => trigger = value; }
        public Vector2 offset { get => colliderOffset; set => colliderOffset = value; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal virtual bool Contains(Vector2 point) => false;
        internal virtual bool Overlaps(Collider2D other) => false;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 boxSize = new Vector2(1, 1);

        public Vector2 size { get => boxSize; set => boxSize = value; }

        private Vector2 Center => (Vector2)transform.position + offset;

        /// <summary>
        /// The box ignores the transform's scale and rotation, which Unity applies to a
        /// BoxCollider2D.
        /// </summary>
        internal override bool Contains(Vector2 point) =>
            Math.Abs(point.x - Center.x) <= size.x / 2 && Math.Abs(point.y - Center.y) <= size.y / 2;

        internal override bool Overlaps(Collider2D other) =>
            other is BoxCollider2D box &&
            Math.Abs(Center.x - box.Center.x) < (size.x + box.size.x) / 2 &&
            Math.Abs(Center.y - box.Center.y) < (size.y + box.size.y) / 2;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The direction is ignored, and the result is the first live collider containing the
        /// origin point, while Unity casts a ray along the direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Colliders().FirstOrDefault(c => c.Contains(origin)) };

        private static Collider2D[] Colliders() => Engine.FindAll<Collider2D>().Where(c => c.live).ToArray();

        /// <summary>The physics phase of a frame: move the bodies, then send the contact messages.</summary>
        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.FindAll<Rigidbody2D>())
            {
                Vector2 v = body.velocity;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0;
                body.transform.position += (Vector3)(v * Time.deltaTime);
            }
            Collider2D[] colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!contacts.Contains((a, b)))
                    {
                        Contact(a, b, true);
                    }
                }
            }
            foreach (var (a, b) in contacts.Where(pair => !now.Contains(pair)).ToArray())
            {
                if (a != null && b != null && a.live && b.live)
                {
                    Contact(a, b, false);
                }
            }
            contacts = now;
        }

        private static void Contact(Collider2D a, Collider2D b, bool enter)
        {
            // Only enter and exit are reported here, with no Stay messages, and non-trigger
            // contacts send no OnCollisionExit2D, unlike Unity.
            if (a.isTrigger || b.isTrigger)
            {
                string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                Engine.Send(a.gameObject, message, b);
                Engine.Send(b.gameObject, message, a);
            }
            else if (enter)
            {
                Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
            }
        }
    }
}
