// Stand-in for the Unity engine (UnityEngine): plain 2D physics. Bodies move by velocity,
// gravity and constant force; overlapping boxes raise trigger or collision messages. One plain
// response: a body's non-trigger collider is kept out of non-trigger colliders that have no
// Rigidbody2D (walls): pushed back along the axis of least overlap, its velocity into the wall
// zeroed, and left touching, so that OnCollisionStay2D comes each step while it presses on.
// Bodies don't push each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        /// <summary>
        /// Physics2D.Step never reads this, so unlike in Unity a body never rotates by it.
        /// </summary>
        public float angularVelocity;
    }

    public class ConstantForce2D : Behaviour
    {
        public Vector2 force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
                return null;
            }
        }
        internal virtual Vector2 HalfSize { get { return Vector2.zero; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfSize { get { return size / 2; } }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>
        /// Only these built-in names are known, so a user-defined layer name gives -1 here, while
        /// Unity returns that layer's index.
        /// </summary>
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();
        /// <summary>How far a pushed-back body is left inside the wall, so that it stays touching.</summary>
        const float Touch = 0.001f;

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var scene = Player.SceneObjects().Where(g => g.activeInHierarchy).ToList();
            foreach (var go in scene)
            {
                var rb = go.GetComponent<Rigidbody2D>();
                if (rb == null) continue;
                var cf = go.GetComponent<ConstantForce2D>();
                rb.velocity += gravity * rb.gravityScale * dt;
                if (cf != null && cf.enabled) rb.velocity += cf.force * dt;
                go.transform.position += (Vector3)(rb.velocity * dt);
            }
            var colliders = scene.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            var walls = colliders.Where((c, i) => !c.isTrigger && bodies[i] == null).Select(Bounds).ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (colliders[i].isTrigger || bodies[i] == null) continue;
                foreach (var wall in walls) PushOut(colliders[i], bodies[i], wall);
            }
            var bounds = colliders.Select(Bounds).ToList();
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    var ra = bodies[i]; var rbB = bodies[j];
                    if ((ra == null && rbB == null) || (ra != null && ra == rbB)) continue;
                    if (Overlap(bounds[i], bounds[j])) now[(a, b)] = a.isTrigger || b.isTrigger;
                }
            foreach (var pair in now)
                Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, contacts.ContainsKey(pair.Key) ? "Stay2D" : "Enter2D");
            foreach (var pair in contacts.ToList())
                if (!now.ContainsKey(pair.Key)) Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit2D");
            contacts.Clear();
            foreach (var pair in now) contacts[pair.Key] = pair.Value;
        }

        static (Vector2 min, Vector2 max) Bounds(Collider2D c)
        {
            var t = c.transform;
            Vector2 center = t.TransformPoint(c.offset);
            var s = t.lossyScale;
            var half = new Vector2(Math.Abs(c.HalfSize.x * s.x), Math.Abs(c.HalfSize.y * s.y));
            return (center - half, center + half);
        }

        static void PushOut(Collider2D c, Rigidbody2D rb, (Vector2 min, Vector2 max) wall)
        {
            var b = Bounds(c);
            if (!Overlap(b, wall)) return;
            // Overlap towards each side of the wall; the body leaves by the smallest.
            float left = b.max.x - wall.min.x, right = wall.max.x - b.min.x, down = b.max.y - wall.min.y, up = wall.max.y - b.min.y;
            var push = Math.Min(left, right) < Math.Min(down, up)
                ? (left < right ? new Vector2(-left, 0) : new Vector2(right, 0))
                : (down < up ? new Vector2(0, -down) : new Vector2(0, up));
            float depth = push.magnitude;
            var normal = push.normalized;
            if (depth > Touch) rb.transform.position += (Vector3)(normal * (depth - Touch));
            float into = Vector2.Dot(rb.velocity, normal);
            if (into < 0) rb.velocity -= normal * into;
        }

        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        static void Notify(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            Deliver(a, b, trigger, phase);
            Deliver(b, a, trigger, phase);
        }

        static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (self.destroyed || self.gameObject.destroyed) return;
            object arg = trigger ? (object)other : new Collision2D { collider = other };
            // Unity also sends collision and trigger messages to disabled scripts, while this stub
            // skips any script whose enabled is false.
            foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed && mb.enabled && mb.awoken)
                    Player.Send(mb, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
        }
    }
}
