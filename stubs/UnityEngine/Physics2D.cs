// A stand-in for the Unity engine, not its code: top-down 2D physics with circle colliders, no push-back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void MovePosition(Vector2 position) => target = position;

        // Mass 1: an impulse adds itself to the velocity, a force its share of one step.
        public void AddForce(Vector2 force, ForceMode2D mode) =>
            velocity += mode == ForceMode2D.Impulse ? force : force * Engine.FrameTime;
    }

    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new();

        // Moves the bodies, then tells both sides of each overlap that begins or ends.
        internal static void Step()
        {
            var live = Engine.objects.Where(g => g.activeInHierarchy).ToList();
            foreach (var body in live.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.position = (body.target ?? body.position) + body.velocity * Time.deltaTime;
                body.target = null;
            }
            var colliders = live.SelectMany(g => g.comps.OfType<Collider2D>())
                .Select(c => (collider: c, at: (Vector2)c.transform.position, body: c.GetComponent<Rigidbody2D>() != null)).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Overlapping colliders where neither is a trigger only get the message and
                    // keep moving through each other, unlike Unity, which pushes them apart.
                    if ((a.body || b.body) && Vector2.Distance(a.at, b.at) < a.collider.radius + b.collider.radius)
                        touching.Add((a.collider, b.collider));
                }
            foreach (var (a, b) in touching.Where(p => !contacts.Contains(p)).ToList())
            {
                bool trigger = a.isTrigger || b.isTrigger;
                a.gameObject.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D { collider = b });
                b.gameObject.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : new Collision2D { collider = a });
            }
            // Only pairs with a trigger get an exit message here; Unity also sends
            // OnCollisionExit2D when two solid colliders part.
            foreach (var (a, b) in contacts.Where(p => !touching.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                a.gameObject.Send("OnTriggerExit2D", b);
                b.gameObject.Send("OnTriggerExit2D", a);
            }
            contacts = touching;
        }
    }
}
