// Stand-in for UnityEngine.WheelCollider (Unity engine): the ground it touches is set by the host.

namespace UnityEngine
{
    public class WheelCollider : Collider
    {
        internal Collider ground;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            if (ground == null || !ground.gameObject.activeInHierarchy) return false;
            hit.collider = ground;
            hit.point = transform.position;
            hit.normal = Vector3.up;
            return true;
        }
    }
}
