// Stand-in for the Unity engine: bodies, colliders and renderers; contacts come from Host.Enter.
namespace UnityEngine
{
    // Mass 1, no gravity or drag; Host moves the object by its velocity each frame.
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity += force * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }
}
