// Stand-in for the Unity engine (colliders, rigidbodies, Physics, Physics2D): the engine can't be had here; state kept, nothing simulated, raycasts hit nothing.
using System;

namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }
        public float bounciness { get; set; }
        public float dynamicFriction { get; set; }
        public float staticFriction { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public float contactOffset { get; set; } = 0.01f;
        public PhysicMaterial material { get; set; }
        public PhysicMaterial sharedMaterial { get; set; }
        public Rigidbody attachedRigidbody => gameObject != null ? gameObject.GetComponent<Rigidbody>() : null;
        public virtual Bounds bounds => new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero);
        /// <summary>
        /// Always reports no hit with a default hitInfo, even when the ray passes through this
        /// collider; Unity tests the ray against this collider's shape.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => WorldBounds(center, size);

        internal Bounds WorldBounds(Vector3 c, Vector3 s)
        {
            if (transform == null) return new Bounds(c, s);
            Vector3 scale = transform.lossyScale;
            // Applies the absolute lossy scale but not the rotation, so a rotated box keeps its
            // unrotated extents; Unity's bounds enclose the rotated collider.
            return new Bounds(transform.TransformPoint(c), Vector3.Scale(s, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// Ignores the transform's scale: a radius of 0.5 gives size 1 even under a scale of 2,
        /// where Unity scales the radius by the largest absolute scale axis.
        /// </summary>
        public override Bounds bounds => new Bounds(transform != null ? transform.TransformPoint(center) : center, Vector3.one * radius * 2f);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = new Vector3(radius * 2f, radius * 2f, radius * 2f);
                // direction picks the long axis through the Vector3 indexer; scale and rotation
                // are not applied here, unlike Unity.
                s[direction] = Math.Max(height, radius * 2f);
                return new Bounds(transform != null ? transform.TransformPoint(center) : center, s);
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
        public bool smoothSphereCollisions { get; set; }
        public override Bounds bounds
        {
            get
            {
                if (sharedMesh == null) return base.bounds;
                Bounds b = sharedMesh.bounds;
                // Keeps the mesh's local bounds size, so the transform's scale and rotation do not
                // change it, while Unity's world bounds include both.
                return new Bounds(transform != null ? transform.TransformPoint(b.center) : b.center, b.size);
            }
        }
    }

    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; }
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public bool detectCollisions { get; set; } = true;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }

        public override Bounds bounds
        {
            get
            {
                Vector3 c = transform != null ? transform.TransformPoint(center) : center;
                return new Bounds(c, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f));
            }
        }

        // Nothing else exists in the world to collide with: the move is carried out in full.
        public CollisionFlags Move(Vector3 motion)
        {
            if (transform != null) transform.position = transform.position + motion;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? motion / dt : Vector3.zero;
            collisionFlags = CollisionFlags.None;
            return CollisionFlags.None;
        }

        public bool SimpleMove(Vector3 speed)
        {
            // Drops y and adds no gravity, and isGrounded is never set in this class, so this
            // always returns false; Unity's SimpleMove applies gravity and returns whether the
            // controller touches ground.
            Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime);
            return isGrounded;
        }
    }

    public class ControllerColliderHit
    {
        public CharacterController controller { get; internal set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 moveDirection { get; internal set; }
        public float moveLength { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 centerOfMass { get; set; }
        public Vector3 position { get => transform != null ? transform.position : Vector3.zero; set { if (transform != null) transform.position = value; } }
        public Quaternion rotation { get => transform != null ? transform.rotation : Quaternion.identity; set { if (transform != null) transform.rotation = value; } }
        bool m_sleeping;

        public void AddForce(Vector3 force) { }
        public void AddForce(Vector3 force, ForceMode mode) { }
        public void AddForce(float x, float y, float z) { }
        public void AddTorque(Vector3 torque) { }
        public void AddTorque(Vector3 torque, ForceMode mode) { }
        public void AddRelativeForce(Vector3 force) { }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
        /// <summary>
        /// Moves the transform at once; Unity moves a Rigidbody given to MovePosition during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { this.position = position; }
        public void MoveRotation(Quaternion rot) { rotation = rot; }
        public void Sleep() { m_sleeping = true; }
        public void WakeUp() { m_sleeping = false; }
        public bool IsSleeping() => m_sleeping;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => gameObject != null ? gameObject.GetComponent<Rigidbody2D>() : null;
        public virtual Bounds bounds => new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero);
        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public Vector2 center { get => offset; set => offset = value; }
        public override Bounds bounds
        {
            get
            {
                if (transform == null) return new Bounds(offset, size);
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), 0f));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        /// <summary>
        /// Has no bounds override, so its bounds stay zero-sized at the transform position and
        /// OverlapPoint matches only that point; Unity sizes a circle's bounds by its radius.
        /// </summary>
        public float radius { get; set; } = 0.5f;
    }

    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public Vector2 position { get => transform != null ? (Vector2)transform.position : Vector2.zero; set { if (transform != null) transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        /// <summary>
        /// Only stored: unlike position it is not written to the transform, while in Unity this
        /// angle drives the transform's rotation.
        /// </summary>
        public float rotation { get; set; }
        bool m_sleeping;

        public void AddForce(Vector2 force) { }
        public void AddForce(Vector2 force, ForceMode2D mode) { }
        public void AddTorque(float torque) { }
        public void MovePosition(Vector2 position) { this.position = position; }
        public void MoveRotation(float angle) { rotation = angle; }
        public void Sleep() { m_sleeping = true; }
        public void WakeUp() { m_sleeping = false; }
        public bool IsSleeping() => m_sleeping;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public const int IgnoreRaycastLayer = 4;
        public const int AllLayers = -1;

        static readonly bool[,] s_ignoreLayer = new bool[32, 32];

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction) => false;
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => false;
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => false;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray) => false;
        public static bool Raycast(Ray ray, float maxDistance) => false;
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => false;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
        public static RaycastHit[] RaycastAll(Ray ray) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => new RaycastHit[0];
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
        public static bool Linecast(Vector3 start, Vector3 end) => false;
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
        public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) => new Collider[0];
        public static bool CheckSphere(Vector3 position, float radius) => false;

        public static void IgnoreLayerCollision(int layer1, int layer2) => IgnoreLayerCollision(layer1, layer2, true);
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            s_ignoreLayer[layer1, layer2] = ignore;
            s_ignoreLayer[layer2, layer1] = ignore;
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => s_ignoreLayer[layer1, layer2];
        public static void IgnoreCollision(Collider collider1, Collider collider2) { }
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~4;
        public const int AllLayers = -1;

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        /// <summary>
        /// Every 2D query returns a default hit, an empty array or null, even where a Collider2D's
        /// own OverlapPoint would match; Unity tests the scene's 2D colliders.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => default(RaycastHit2D);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => default(RaycastHit2D);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default(RaycastHit2D);
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) => new RaycastHit2D[0];
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) => new RaycastHit2D[0];
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) => new RaycastHit2D[0];
        public static RaycastHit2D GetRayIntersection(Ray ray) => default(RaycastHit2D);
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance) => default(RaycastHit2D);
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask) => default(RaycastHit2D);
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray) => new RaycastHit2D[0];
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance) => new RaycastHit2D[0];
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance, int layerMask) => new RaycastHit2D[0];
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end) => default(RaycastHit2D);
        public static Collider2D OverlapPoint(Vector2 point) => null;
        public static Collider2D OverlapPoint(Vector2 point, int layerMask) => null;
        public static Collider2D[] OverlapPointAll(Vector2 point) => new Collider2D[0];
        public static Collider2D OverlapCircle(Vector2 point, float radius) => null;
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => new Collider2D[0];
    }
}
