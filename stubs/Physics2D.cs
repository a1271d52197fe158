// Stand-in for the Unity engine, not Unity's code: 2D physics with axis-aligned boxes, bodies moved
// by their velocity, casts and trigger enters, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        public static bool queriesHitTriggers = true;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // Every layer collides with every layer.
        public static int GetLayerCollisionMask(int layer) => ~0;

        // Moves the bodies, then tells both sides of each pair that begins to overlap, one a trigger.
        internal static void Step()
        {
            // Bodies move by their velocity alone here, with no gravity and no push-out from solid
            // colliders, unlike Unity's dynamic Rigidbody2D, which falls under gravity and stops
            // against solids.
            foreach (Rigidbody2D body in Host.Scene.SelectMany(g => g.components.OfType<Rigidbody2D>()))
                body.position = body.position + body.velocity * 0.02f;
            var colliders = Host.Live<BoxCollider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var enters = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    // Trigger pairs are reported here even when neither object has a Rigidbody2D,
                    // unlike Unity, which sends OnTriggerEnter2D only when at least one side has a
                    // body.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]) && now.Add(pair) && !touching.Contains(pair))
                        enters.Add(pair);
                }
            }
            touching = now;
            foreach (var (a, b) in enters)
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct ContactFilter2D
    {
        public bool useTriggers, useLayerMask;
        public LayerMask layerMask;

        public void SetLayerMask(LayerMask mask)
        {
            layerMask = mask;
        }
    }

    public struct RaycastHit2D
    {
        public Vector2 normal;
        public float distance;
        public Collider2D collider;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal Vector2 center => (Vector2)transform.position + offset;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector2 gap = other.center - center;
            return Math.Abs(gap.x) < (size.x + other.size.x) / 2 && Math.Abs(gap.y) < (size.y + other.size.y) / 2;
        }

        // How far this box moves along the unit direction before it meets the other, and the
        // other's face normal there; null when it is not met within the distance or overlaps now.
        internal (float, Vector2)? Sweep(BoxCollider2D other, Vector2 direction, float distance)
        {
            float enter = 0f, exit = distance;
            Vector2 normal = new Vector2();
            Vector2 gap = other.center - center;
            float[] step = { direction.x, direction.y }, apart = { gap.x, gap.y };
            float[] reach = { (size.x + other.size.x) / 2, (size.y + other.size.y) / 2 };
            for (int axis = 0; axis < 2; axis++)
            {
                if (step[axis] == 0f)
                {
                    if (Math.Abs(apart[axis]) >= reach[axis])
                        return null;
                    continue;
                }
                float near = (apart[axis] - Math.Sign(step[axis]) * reach[axis]) / step[axis];
                float far = (apart[axis] + Math.Sign(step[axis]) * reach[axis]) / step[axis];
                if (near >= enter)
                {
                    enter = near;
                    normal = axis == 0 ? new Vector2(-Math.Sign(step[axis]), 0f) : new Vector2(0f, -Math.Sign(step[axis]));
                }
                exit = Math.Min(exit, far);
            }
            return normal.magnitude > 0f && enter <= exit ? (enter, normal) : null;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        // Sweeps this body's solid boxes along the direction against the other boxes that the
        // filter admits, nearest hit first.
        public int Cast(Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance)
        {
            var hits = new List<RaycastHit2D>();
            var others = Host.Live<BoxCollider2D>();
            foreach (BoxCollider2D own in gameObject.components.OfType<BoxCollider2D>().Where(c => c.enabled && !c.isTrigger))
            {
                foreach (BoxCollider2D other in others)
                {
                    if (other.gameObject == gameObject || other.isTrigger && !contactFilter.useTriggers
                        || contactFilter.useLayerMask && (contactFilter.layerMask.value & 1 << other.gameObject.layer) == 0)
                        continue;
                    if (own.Sweep(other, direction.normalized, distance) is (float along, Vector2 normal))
                        hits.Add(new RaycastHit2D { normal = normal, distance = along, collider = other });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            int count = Math.Min(hits.Count, results.Length);
            hits.CopyTo(0, results, 0, count);
            return count;
        }
    }
}
