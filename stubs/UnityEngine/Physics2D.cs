// Stand-in for the Unity engine (not the engine): plain 2D physics of bodies and axis-aligned boxes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        public float mass = 1;

        /// <summary>
        /// The force acts for one physics step of 0.02 s.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            // Velocity changes at once in this stub, while Unity stores the force on the body and
            // applies it during the next physics step.
            velocity = velocity + force * (0.02f / mass);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box centred on its object, size times the object's scale.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector3 size = new Vector3(1, 1);
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;
        static HashSet<(GameObject, GameObject, bool)> contacts = new HashSet<(GameObject, GameObject, bool)>();

        /// <summary>
        /// Moves the bodies, then tells both objects of each contact that begins: OnTriggerEnter2D when
        /// either box is a trigger, else OnCollisionEnter2D, where a moving body stops.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!body.isKinematic)
                {
                    body.velocity.y += gravity * body.gravityScale * Time.deltaTime;
                    body.transform.position += body.velocity * Time.deltaTime;
                }
            }
            BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
            HashSet<(GameObject, GameObject, bool)> now = new HashSet<(GameObject, GameObject, bool)>();
            List<(BoxCollider2D, BoxCollider2D, bool)> begun = new List<(BoxCollider2D, BoxCollider2D, bool)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    GameObject a = boxes[i].gameObject;
                    GameObject b = boxes[j].gameObject;
                    if (a == b || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) || !Overlap(boxes[i], boxes[j]))
                    {
                        continue;
                    }
                    bool trigger = boxes[i].isTrigger || boxes[j].isTrigger;
                    if (now.Add((a, b, trigger)) && now.Add((b, a, trigger)) && !contacts.Contains((a, b, trigger)))
                    {
                        begun.Add((boxes[i], boxes[j], trigger));
                    }
                }
            }
            contacts = now;
            foreach ((BoxCollider2D p, BoxCollider2D q, bool trigger) in begun)
            {
                GameObject a = p.gameObject;
                GameObject b = q.gameObject;
                if (!a.activeInHierarchy || !b.activeInHierarchy || Engine.destroyed.Contains(a) || Engine.destroyed.Contains(b))
                {
                    continue;
                }
                if (trigger)
                {
                    Engine.Send(a, "OnTriggerEnter2D", q);
                    Engine.Send(b, "OnTriggerEnter2D", p);
                    continue;
                }
                // A solid contact only zeroes each moving body's velocity and leaves the boxes
                // overlapping, where Unity's solver pushes them apart; no stay or exit messages
                // are sent, unlike Unity.
                Stop(a);
                Stop(b);
                Engine.Send(a, "OnCollisionEnter2D", new Collision2D(b));
                Engine.Send(b, "OnCollisionEnter2D", new Collision2D(a));
            }
        }

        static void Stop(GameObject g)
        {
            Rigidbody2D body = g.GetComponent<Rigidbody2D>();
            if (body != null && !body.isKinematic)
            {
                body.velocity = Vector3.zero;
            }
        }

        static bool Overlap(BoxCollider2D p, BoxCollider2D q)
        {
            Vector3 a = p.transform.position;
            Vector3 b = q.transform.position;
            Vector3 sa = p.transform.lossyScale;
            Vector3 sb = q.transform.lossyScale;
            // Rotation is ignored in this stub, unlike Unity, whose box colliders turn with their
            // object.
            return Mathf.Abs(a.x - b.x) * 2 < Mathf.Abs(p.size.x * sa.x) + Mathf.Abs(q.size.x * sb.x)
                && Mathf.Abs(a.y - b.y) * 2 < Mathf.Abs(p.size.y * sa.y) + Mathf.Abs(q.size.y * sb.y);
        }
    }
}
