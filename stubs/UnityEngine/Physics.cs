// Stand-in for the Unity engine's 2D physics: Rigidbody2D, BoxCollider2D and Collision2D. Boxes
// are axis-aligned. A body that a step brings into an overlap is put back and stopped; a collider
// it had not touched in the step before gets OnCollisionEnter2D, and so does the body.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);

        public float mass = 1;
        public float gravityScale = 1;
        public Vector2 velocity;
        Vector2 force;
        BoxCollider2D[] touching = new BoxCollider2D[0];

        /// <summary>Degrees about z.</summary>
        public float rotation => transform.eulerAngles.z;

        public void AddForce(Vector2 force) => this.force += force;

        /// <summary>
        /// The stub sets the transform at once, while Unity applies MoveRotation at the next
        /// physics step.
        /// </summary>
        public void MoveRotation(float angle) => transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        internal static void Step()
        {
            BoxCollider2D[] colliders = Object.FindObjectsOfType<BoxCollider2D>();
            // Only OnCollisionEnter2D is sent here. Unity also sends OnCollisionStay2D and
            // OnCollisionExit2D.
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity += (gravity * body.gravityScale + body.force * (1 / body.mass)) * Time.deltaTime;
                body.force = Vector2.zero;
                Vector3 before = body.transform.position;
                body.transform.position = before + (Vector3)(body.velocity * Time.deltaTime);
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                BoxCollider2D[] hits = own == null ? new BoxCollider2D[0]
                    : colliders.Where(c => c.gameObject != body.gameObject && own.Overlaps(c)).ToArray();
                if (hits.Length > 0)
                {
                    body.transform.position = before;
                    body.velocity = Vector2.zero;
                }
                foreach (BoxCollider2D hit in hits.Except(body.touching))
                {
                    EngineHost.SendToAll(body.gameObject, "OnCollisionEnter2D", new Collision2D(hit.gameObject));
                    EngineHost.SendToAll(hit.gameObject, "OnCollisionEnter2D", new Collision2D(body.gameObject));
                }
                body.touching = hits;
            }
        }
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < Width + other.Width && Math.Abs(a.y - b.y) * 2 < Height + other.Height;
        }

        float Width => size.x * Math.Abs(transform.localScale.x);
        float Height => size.y * Math.Abs(transform.localScale.y);
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject) => this.gameObject = gameObject;

        /// <summary>The other object.</summary>
        public GameObject gameObject { get; }
    }
}
