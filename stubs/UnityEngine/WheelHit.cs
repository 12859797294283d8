// Stand-in for UnityEngine.WheelHit (Unity engine).

namespace UnityEngine
{
    public struct WheelHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
    }
}
