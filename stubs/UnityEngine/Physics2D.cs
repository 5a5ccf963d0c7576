// Stand-in for the Unity engine: 2D physics with axis-aligned boxes, no rotation, friction or bounce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;

        // Mass 1.
        public void AddForce(Vector2 force) => velocity = velocity + force * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 half => new Vector2();
        internal Vector2 min => new Vector2(transform.position.x - half.x, transform.position.y - half.y);
        internal Vector2 max => new Vector2(transform.position.x + half.x, transform.position.y + half.y);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 half => size * 0.5f;
    }

    // Taken as the square around the circle.
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 half => new Vector2(radius, radius);
    }

    // The 3D collider: this 2D game has none.
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D a, Collider2D b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        // The nearest collider that the segment crosses, leaving out any that holds the origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var d = direction.normalized;
            var hit = new RaycastHit2D();
            var nearest = float.MaxValue;
            foreach (var c in Colliders())
            {
                float enter = 0, exit = distance;
                if (!Contains(c, origin) && Slab(origin.x, d.x, c.min.x, c.max.x, ref enter, ref exit)
                    && Slab(origin.y, d.y, c.min.y, c.max.y, ref enter, ref exit) && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
        {
            if (d == 0) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        static bool Contains(Collider2D c, Vector2 p) => p.x >= c.min.x && p.x <= c.max.x && p.y >= c.min.y && p.y <= c.max.y;

        static bool Overlap(Collider2D a, Collider2D b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

        static List<Collider2D> Colliders() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        internal static void Step()
        {
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody2D).Where(b => b && !b.isKinematic))
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.fixedDeltaTime;
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            }

            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((!a.rigidbody2D && !b.rigidbody2D) || ignored.Contains((a, b)) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    // Only Enter messages exist here: a pair is reported once until it stops
                    // overlapping, and Unity's Stay and Exit messages are never sent.
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.SendToScripts(a.gameObject, "OnTriggerEnter2D", b);
                        Engine.SendToScripts(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Engine.SendToScripts(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Engine.SendToScripts(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;

            // A body is pushed out of a solid collider without a Rigidbody2D (a floor, a wall).
            foreach (var a in colliders.Where(c => !c.isTrigger && c.rigidbody2D))
            {
                foreach (var b in colliders.Where(c => !c.isTrigger && !c.rigidbody2D && Overlap(a, c)))
                {
                    var body = a.rigidbody2D;
                    var dx = Math.Min(a.max.x - b.min.x, b.max.x - a.min.x);
                    var dy = Math.Min(a.max.y - b.min.y, b.max.y - a.min.y);
                    var p = a.transform.position;
                    if (dx < dy)
                    {
                        p.x += p.x < b.transform.position.x ? -dx : dx;
                        body.velocity.x = 0;
                    }
                    else
                    {
                        p.y += p.y < b.transform.position.y ? -dy : dy;
                        body.velocity.y = 0;
                    }
                    a.transform.position = p;
                }
            }
        }
    }
}
