// Stand-in for Unity's 2D physics: a Rigidbody2D moves its transform by its velocity each fixed
// step (Engine.Frame), and CircleCast is a real query against the active, enabled circle
// colliders. Contacts are not simulated: the host reports them (Host "hit").
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 position { get { return transform.position; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 centroid;
        public Vector2 normal;
        public float distance;
    }

    public static class Physics2D
    {
        static IEnumerable<CircleCollider2D> Colliders(int layerMask)
        {
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
                foreach (Component c in g.components)
                    if (c is CircleCollider2D circle && circle.enabled && !circle.destroyed) yield return circle;
            }
        }

        /// <summary>
        /// Sweeps a circle from origin along direction and returns the first circle collider it
        /// touches; one already touched at the start is hit at distance 0.
        /// </summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
            Vector2 d = direction.normalized;
            foreach (CircleCollider2D c in Colliders(layerMask))
            {
                Vector2 center = c.transform.position;
                float reach = radius + c.radius;
                Vector2 m = origin - center;
                float t;
                if (m.magnitude <= reach) t = 0;
                else
                {
                    float b = Vector2.Dot(m, d), q = Vector2.Dot(m, m) - reach * reach, disc = b * b - q;
                    if (d.magnitude == 0 || b > 0 || disc < 0) continue;
                    t = -b - Mathf.Sqrt(disc);
                }
                if (t > distance || t >= best.distance) continue;
                Vector2 at = origin + d * t;
                best = new RaycastHit2D { collider = c, centroid = at, distance = t, normal = t == 0 ? -d : (at - center).normalized };
            }
            return best.collider == null ? new RaycastHit2D() : best;
        }
    }
}
