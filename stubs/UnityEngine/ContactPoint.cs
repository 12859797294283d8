// Stand-in for UnityEngine.ContactPoint (Unity engine).

namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }
}
