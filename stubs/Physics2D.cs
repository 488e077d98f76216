// Stand-in for the Unity engine's 2D physics: colliders report when they start and stop touching,
// and nothing moves or bounces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float d = 2 * radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Bounds(transform.position, new Vector3(d, d));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)));
            }
        }
    }

    public class Rigidbody2D : Component { }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public ContactPoint2D[] contacts;
    }

    /// <summary>Each frame, pairs of colliders on active objects whose bounds overlap, where exactly one
    /// side has a Rigidbody2D, report Enter when they start touching and Exit when they stop.</summary>
    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            var cols = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    // Pairs in which both colliders have a Rigidbody2D are skipped here, unlike
                    // Unity, where two such bodies do touch and report contacts.
                    if ((a.GetComponent<Rigidbody2D>() == null) == (b.GetComponent<Rigidbody2D>() == null))
                        continue;
                    Bounds p = a.bounds, q = b.bounds;
                    // Contact is tested on axis-aligned bounds only, so a circle counts as the
                    // square around it and rotation is ignored, unlike Unity, which uses each
                    // collider's real shape.
                    if (p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y)
                        now.Add((a, b));
                }
            }
            foreach (var pair in now.Where(c => !touching.Contains(c)).ToList())
                Report(pair, "Enter2D");
            foreach (var pair in touching.Where(c => !now.Contains(c)).ToList())
                Report(pair, "Exit2D");
            touching = now;
        }

        static void Report((Collider2D a, Collider2D b) pair, string when)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Tell(pair.a, pair.b, trigger, when);
            Tell(pair.b, pair.a, trigger, when);
        }

        /// <summary>A collision's normal points out of the other collider along the axis of least
        /// overlap.</summary>
        static void Tell(Collider2D self, Collider2D other, bool trigger, string when)
        {
            if (self.destroyed)
                return;
            object arg = other;
            if (!trigger)
            {
                Bounds p = self.bounds, q = other.bounds;
                float ox = Math.Min(p.max.x, q.max.x) - Math.Max(p.min.x, q.min.x);
                float oy = Math.Min(p.max.y, q.max.y) - Math.Max(p.min.y, q.min.y);
                Vector2 normal = ox < oy ? new Vector2(Math.Sign(p.center.x - q.center.x), 0) : new Vector2(0, Math.Sign(p.center.y - q.center.y));
                arg = new Collision2D { contacts = new[] { new ContactPoint2D { normal = normal } } };
            }
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(b, (trigger ? "OnTrigger" : "OnCollision") + when, arg);
        }
    }
}
