// Stand-in for UnityEngine.Collision (Unity engine): what one side of a host contact sees of the other.

namespace UnityEngine
{
    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Transform transform;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }
}
