// Stand-in for Unity: 2D physics: Rigidbody2D, 2D colliders, joints, collisions and Physics2D queries (no physics world here: queries hit nothing).
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    public enum CollisionDetectionMode2D
    {
        Discrete = 0,
        Continuous = 1
    }

    public enum JointBreakAction2D
    {
        Ignore = 0,
        CallbackOnly = 1,
        Disable = 2,
        Destroy = 3
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public sealed class PhysicsMaterial2D : Object
    {
        public PhysicsMaterial2D()
        {
        }

        public float friction { get; set; } = 0.4f;
        public float bounciness { get; set; }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        public RigidbodyType2D bodyType { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public bool simulated { get; set; } = true;
        public PhysicsMaterial2D sharedMaterial { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = value; }
        public float rotation { get => transform.eulerAngles.z; set => transform.eulerAngles = new Vector3(0f, 0f, value); }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public CollisionDetectionMode2D collisionDetectionMode { get; set; }
        private bool sleeping;

        public void Sleep() => sleeping = true;

        public void WakeUp() => sleeping = false;

        /// <summary>
        /// Unity moves the body during the next physics step, but this stub moves it at once.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;

        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);

        /// <summary>An impulse changes the velocity at once; a force acts over the next step.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic || mass <= 0f)
                return;
            float dt = mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime;
            velocity += force * (dt / mass);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
        public float breakForce { get; set; } = float.PositiveInfinity;
        public JointBreakAction2D breakAction { get; set; } = JointBreakAction2D.CallbackOnly;
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor { get; set; }
        public Vector2 connectedAnchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
    }

    public sealed class DistanceJoint2D : AnchoredJoint2D
    {
        public float distance { get; set; } = 1f;
        public bool autoConfigureDistance { get; set; } = true;
        public bool maxDistanceOnly { get; set; }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
        public Vector2 relativeVelocity { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; } = new ContactPoint2D[0];
        public int contactCount => contacts.Length;
        public ContactPoint2D GetContact(int index) => contacts[index];

        public int GetContacts(ContactPoint2D[] results)
        {
            int n = System.Math.Min(results.Length, contacts.Length);
            System.Array.Copy(contacts, results, n);
            return n;
        }

        public int GetContacts(System.Collections.Generic.List<ContactPoint2D> results)
        {
            results.Clear();
            results.AddRange(contacts);
            return contacts.Length;
        }
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public Collider2D collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        /// <summary>
        /// Unity casts against the scene, but these queries always miss: the casts return a default
        /// hit, whose bool conversion is false, and OverlapCircleAll returns an empty array.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => default;
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => default;
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default;
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask) => default;
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => new Collider2D[0];
    }
}
