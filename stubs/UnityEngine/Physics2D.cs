// Stand-in for Unity's 2D physics (UnityEngine): gravity, box overlaps between enabled colliders of active objects
// (one side with a Rigidbody2D on its object or a parent), solid bodies pushed out along the shorter overlap, and the
// Enter/Exit messages to the scripts on each collider's own object. No rotation, friction or bounce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each step moves every Rigidbody2D on an active object by gravity and velocity, tests every
    /// pair of enabled colliders on different bodies as boxes, pushes solid pairs apart, and sends
    /// Enter and Exit messages by comparing this step's pairs with those kept in contacts from the
    /// last step. Unlike Unity, no Stay messages are ever sent.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        // Unity's Force mode over one 0.02 s step.
        public void AddForce(Vector2 force) { velocity += force / mass * 0.02f; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size => Vector2.zero;

        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                if (body != null) return body;
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        const float Gravity = 9.81f, Touch = 1e-4f;
        internal static readonly Dictionary<(int, int), (Collider2D a, Collider2D b)> contacts = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            var live = Player.objects.Where(o => o.activeInHierarchy).ToList();
            foreach (Rigidbody2D body in live.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                body.velocity.y -= Gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            var colliders = live.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).OrderBy(c => c.id).ToList();
            var now = new Dictionary<(int, int), (Collider2D a, Collider2D b)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ba = a.Body(), bb = b.Body();
                    if (ba == bb || !Overlap(a, b, out Vector2 o, out Vector2 d)) continue;
                    // When both colliders have bodies, Unity moves both and weighs the push by
                    // mass; here only a's body moves, whatever the masses.
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        // The body of a (else of b) is pushed out of the other along the shorter overlap.
                        Rigidbody2D body = ba ?? bb;
                        float sign = (body == ba ? 1 : -1) * ((o.x < o.y ? Math.Sign(d.x) : Math.Sign(d.y)) | 1);
                        if (o.x < o.y)
                        {
                            body.transform.position += new Vector3(o.x * sign, 0, 0);
                            body.velocity.x = 0;
                        }
                        else
                        {
                            body.transform.position += new Vector3(0, o.y * sign, 0);
                            body.velocity.y = 0;
                        }
                    }
                    now[(a.id, b.id)] = (a, b);
                }
            }
            foreach (var (key, (a, b)) in now.Where(p => !contacts.ContainsKey(p.Key)).ToList())
            {
                // A collider that an earlier message disabled or removed gets no message.
                if (!Live(a) || !Live(b)) { now.Remove(key); continue; }
                bool trigger = a.isTrigger || b.isTrigger;
                Player.SendToObject(a.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : (object)new Collision2D { collider = b });
                Player.SendToObject(b.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : (object)new Collision2D { collider = a });
            }
            foreach (var (a, b) in contacts.Where(p => !now.ContainsKey(p.Key)).Select(p => p.Value).ToList())
            {
                // Trigger pairs end silently here, whereas Unity sends OnTriggerExit2D to both
                // sides.
                if (a.isTrigger || b.isTrigger) continue;
                if (!a.gameObject.destroyed) Player.SendToObject(a.gameObject, "OnCollisionExit2D", new Collision2D { collider = b });
                if (!b.gameObject.destroyed) Player.SendToObject(b.gameObject, "OnCollisionExit2D", new Collision2D { collider = a });
            }
            contacts.Clear();
            foreach (var p in now) contacts[p.Key] = p.Value;
        }

        static bool Live(Collider2D c) => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy;

        // o: overlap on each axis (touching counts); d: centre of a less centre of b.
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 o, out Vector2 d)
        {
            Vector3 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            Vector3 ca = a.transform.position + Vector3.Scale(a.offset, sa), cb = b.transform.position + Vector3.Scale(b.offset, sb);
            Vector2 ha = new Vector2(Math.Abs(a.Size.x * sa.x), Math.Abs(a.Size.y * sa.y)) / 2, hb = new Vector2(Math.Abs(b.Size.x * sb.x), Math.Abs(b.Size.y * sb.y)) / 2;
            d = new Vector2(ca.x - cb.x, ca.y - cb.y);
            o = new Vector2(ha.x + hb.x - Math.Abs(d.x), ha.y + hb.y - Math.Abs(d.y));
            return o.x >= -Touch && o.y >= -Touch;
        }
    }
}
