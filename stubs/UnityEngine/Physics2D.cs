// Stand-in for the Unity engine: box colliders, trigger messages, Linecast, OverlapCircle and LayerMask.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>A box of size, centred on its transform.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// The box ignores the transform's scale and rotation and the collider's offset, which
        /// Unity applies to a BoxCollider2D.
        /// </summary>
        internal (float x0, float y0, float x1, float y1) Box()
        {
            var p = transform.position;
            float w = Math.Abs(size.x) / 2, h = Math.Abs(size.y) / 2;
            return (p.x - w, p.y - h, p.x + w, p.y + h);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>True when the segment crosses a collider on the mask's layers.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) =>
            new RaycastHit2D { collider = Colliders(layerMask).FirstOrDefault(c => Crosses(c.Box(), start, end)) };

        /// <summary>
        /// Only BoxCollider2D components are searched here and in every query, unlike Unity, whose
        /// queries and trigger messages cover every Collider2D shape.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders(layerMask).FirstOrDefault(c =>
            {
                var b = c.Box();
                float dx = point.x - Math.Clamp(point.x, b.x0, b.x1), dy = point.y - Math.Clamp(point.y, b.y0, b.y1);
                return dx * dx + dy * dy <= radius * radius;
            });

        /// <summary>
        /// One physics step: every overlapping pair in which one collider is a trigger gets
        /// OnTriggerEnter2D, OnTriggerStay2D or OnTriggerExit2D on the behaviours of both objects.
        /// </summary>
        internal static void Simulate()
        {
            var all = Colliders(~0);
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    var (a, b) = (all[i].Box(), all[j].Box());
                    // Here pairs fire without a Rigidbody2D on either object, unlike Unity, which
                    // needs one for trigger messages. Boxes that only touch at an edge do not
                    // count.
                    if (all[i].gameObject != all[j].gameObject && (all[i].isTrigger || all[j].isTrigger)
                        && a.x0 < b.x1 && b.x0 < a.x1 && a.y0 < b.y1 && b.y0 < a.y1)
                    {
                        now.Add((all[i], all[j]));
                    }
                }
            }
            var ended = touching.Where(pair => !now.Contains(pair)).ToList();
            foreach (var pair in now)
            {
                Tell(touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D", pair);
            }
            ended.ForEach(pair => Tell("OnTriggerExit2D", pair));
            touching = now;
        }

        static void Tell(string message, (BoxCollider2D a, BoxCollider2D b) pair)
        {
            Engine.Send(pair.a.gameObject, message, pair.b);
            Engine.Send(pair.b.gameObject, message, pair.a);
        }

        static List<BoxCollider2D> Colliders(int layerMask) => Engine.objects
            .Where(g => Engine.Runs(g) && (layerMask & 1 << g.layer) != 0)
            .SelectMany(g => g.components.OfType<BoxCollider2D>()).ToList();

        static bool Crosses((float x0, float y0, float x1, float y1) box, Vector2 a, Vector2 b)
        {
            float t0 = 0, t1 = 1;
            return Slab(a.x, b.x - a.x, box.x0, box.x1, ref t0, ref t1) && Slab(a.y, b.y - a.y, box.y0, box.y1, ref t0, ref t1);
        }

        static bool Slab(float start, float d, float min, float max, ref float t0, ref float t1)
        {
            if (d == 0)
            {
                return start >= min && start <= max;
            }
            float u = (min - start) / d, v = (max - start) / d;
            t0 = Math.Max(t0, Math.Min(u, v));
            t1 = Math.Min(t1, Math.Max(u, v));
            return t0 <= t1;
        }
    }
}
