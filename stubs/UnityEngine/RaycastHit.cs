// Stand-in for UnityEngine.RaycastHit (Unity engine).

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }
}
