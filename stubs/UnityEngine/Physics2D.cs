// Stand-in for Unity's 2D physics, plain: every collider is an axis-aligned box (size and offset times the
// lossy scale). Ray casts, box overlaps, body casts, and the trigger messages of each fixed step; no forces
// and no rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct ContactFilter2D
    {
        public bool useTriggers, useLayerMask;
        public LayerMask layerMask;

        public void SetLayerMask(LayerMask mask)
        {
            layerMask = mask;
            useLayerMask = true;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point, normal, centroid;
        public float distance;
        public Transform transform => collider ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal abstract Vector2 Size { get; }

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 center = transform.position + new Vector3(offset.x * s.x, offset.y * s.y);
                return new Bounds(center, new Vector3(Math.Abs(Size.x * s.x), Math.Abs(Size.y * s.y)));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size => size;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size => size;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position { get => transform.position; set => transform.position = value; }

        /// <summary>Sweeps the body's own solid colliders along direction; hits sorted by distance.</summary>
        public int Cast(Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance)
        {
            Vector2 dir = direction.normalized;
            List<Collider2D> all = Physics2D.Colliders().ToList();
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D mine in all.Where(c => c.attachedRigidbody == this && !c.isTrigger))
                foreach (Collider2D other in all)
                {
                    if (other.attachedRigidbody == this || (other.isTrigger && !contactFilter.useTriggers)) continue;
                    if (contactFilter.useLayerMask && (contactFilter.layerMask & 1 << other.gameObject.layer) == 0) continue;
                    Bounds a = mine.bounds, b = other.bounds;
                    // A body that starts touching or inside another is stopped only when it moves into it.
                    if (Physics2D.Hit(a.center, dir, new Bounds(b.center, a.size + b.size), distance, out float t, out Vector2 n)
                        && (t > 0 || Vector2.Dot(dir, b.center - a.center) > 0))
                    {
                        Vector2 centroid = (Vector2)a.center + dir * t;
                        hits.Add(new RaycastHit2D
                        {
                            collider = other, distance = t, normal = n, centroid = centroid,
                            point = new Vector2(centroid.x - n.x * a.extents.x, centroid.y - n.y * a.extents.y)
                        });
                    }
                }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            int count = Math.Min(hits.Count, results.Length);
            hits.CopyTo(0, results, 0, count);
            return count;
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector2 gravity;
        public static float defaultContactOffset;
        static readonly int[] layerCollisionMasks = new int[32];
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static Physics2D() => Reset();

        internal static void Reset()
        {
            gravity = new Vector2(0, -9.81f);
            defaultContactOffset = 0.01f;
            Array.Fill(layerCollisionMasks, ~0);
            touching.Clear();
        }

        public static int GetLayerCollisionMask(int layer) => layerCollisionMasks[layer];

        /// <summary>The physics settings' layer matrix.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            foreach ((int a, int b) in new[] { (layer1, layer2), (layer2, layer1) })
                layerCollisionMasks[a] = ignore ? layerCollisionMasks[a] & ~(1 << b) : layerCollisionMasks[a] | 1 << b;
        }

        /// <summary>A ray that starts inside a collider hits it at distance 0. Triggers are hit too.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            var best = new RaycastHit2D();
            foreach (Collider2D c in Colliders())
                if ((layerMask & 1 << c.gameObject.layer) != 0 && Hit(origin, dir, c.bounds, distance, out float t, out Vector2 n) && (!best || t < best.distance))
                    best = new RaycastHit2D { collider = c, distance = t, normal = n, point = origin + dir * t, centroid = origin + dir * t };
            return best;
        }

        /// <summary>
        /// The angle argument is ignored here, while Unity rotates the box by it.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
        {
            var box = new Bounds(point, size);
            return Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Overlap(box, c.bounds));
        }

        internal static IEnumerable<Collider2D> Colliders() => Host.Live().SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled);

        static bool Overlap(Bounds a, Bounds b) => a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

        /// <summary>Where a ray from origin along the unit dir enters the box: 0 from inside or on its face.</summary>
        internal static bool Hit(Vector2 origin, Vector2 dir, Bounds box, float maxDistance, out float t, out Vector2 normal)
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            normal = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
                float lo = axis == 0 ? box.min.x : box.min.y, hi = axis == 0 ? box.max.x : box.max.y;
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o <= lo || o >= hi) { t = 0; return false; }
                    continue;
                }
                float near = Math.Min((lo - o) / d, (hi - o) / d), far = Math.Max((lo - o) / d, (hi - o) / d);
                if (near > enter)
                {
                    enter = near;
                    normal = axis == 0 ? new Vector2(-Math.Sign(d), 0) : new Vector2(0, -Math.Sign(d));
                }
                exit = Math.Min(exit, far);
            }
            if (enter < 0) normal = -dir;
            t = Math.Max(enter, 0);
            return enter < exit && exit > 0 && t <= maxDistance;
        }

        /// <summary>Enter, stay and exit messages for each overlapping pair where one is a trigger and one has a body.</summary>
        internal static void Step()
        {
            List<Collider2D> all = Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((a.isTrigger || b.isTrigger) && (ra || rb) && ra != rb
                        && (GetLayerCollisionMask(a.gameObject.layer) & 1 << b.gameObject.layer) != 0 && Overlap(a.bounds, b.bounds))
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var pair in now) Message(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p))) Message(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Message((Collider2D, Collider2D) pair, string message)
        {
            (Collider2D a, Collider2D b) = pair;
            // A pair where either collider has been destroyed gets no message here. Unity, with
            // its default callbacksOnDisable, still sends the exit.
            if (!a || !b) return;
            foreach (MonoBehaviour s in Receivers(a)) Host.Send(s, message, b);
            foreach (MonoBehaviour s in Receivers(b)) Host.Send(s, message, a);
        }

        /// <summary>The scripts on the collider's object, and on its body's object where that is another.</summary>
        static List<MonoBehaviour> Receivers(Collider2D c)
        {
            var list = c.gameObject.components.OfType<MonoBehaviour>().ToList();
            Rigidbody2D body = c.attachedRigidbody;
            if (body && body.gameObject != c.gameObject) list.AddRange(body.gameObject.components.OfType<MonoBehaviour>());
            return list;
        }
    }
}
