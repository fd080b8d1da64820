// Stand-in of the Unity engine (not the engine): rays against sphere colliders, rigidbodies that
// keep their impulse (nothing is simulated), collisions, and agents that walk in a straight line.
using UnityEngine.AI;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity physics and navigation without simulating them: Raycast tests only
    /// SphereColliders, with radii not scaled by the transform, and from inside a sphere it reports
    /// the exit point where Unity reports no hit; AddForceAtPosition ignores position and mode and
    /// just sums forces; agents ignore acceleration, updatePosition and updateRotation.
    /// </summary>
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }

        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }

        public Transform transform { get; internal set; }

        public Rigidbody rigidbody { get; internal set; }
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        /// <summary>The sum of the impulses received.</summary>
        public Vector3 impulse;

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            impulse = impulse + force;
        }
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public static class Physics
    {
        /// <summary>The nearest collider in front of the ray's origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (SphereCollider collider in Engine.Live<SphereCollider>())
            {
                Vector3 offset = ray.origin - collider.transform.position;
                float b = Vector3.Dot(offset, ray.direction);
                float discriminant = b * b - Vector3.Dot(offset, offset) + collider.radius * collider.radius;
                if (discriminant < 0)
                {
                    continue;
                }
                float distance = -b - System.MathF.Sqrt(discriminant);
                if (distance < 0)
                {
                    distance = -b + System.MathF.Sqrt(discriminant);
                }
                if (distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.point = ray.origin + ray.direction * distance;
                    hitInfo.transform = collider.transform;
                    hitInfo.rigidbody = collider.GetComponent<Rigidbody>();
                }
            }
            return hitInfo.transform != null;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        private Vector3 _destination;
        private bool hasDestination;

        public float speed = 3.5f;
        public float acceleration = 8;
        public bool isStopped;
        public bool updatePosition = true;
        public bool updateRotation = true;

        public Vector3 destination
        {
            get { return hasDestination ? _destination : transform.position; }
            set { _destination = value; hasDestination = true; }
        }

        /// <summary>Straight toward the destination by speed x deltaTime, unless stopped.</summary>
        internal void Move(float deltaTime)
        {
            if (isStopped || !hasDestination)
            {
                return;
            }
            Vector3 remaining = _destination - transform.position;
            float step = speed * deltaTime;
            transform.position = remaining.magnitude <= step ? _destination : transform.position + remaining.normalized * step;
        }
    }
}
