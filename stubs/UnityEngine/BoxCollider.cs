// Stand-in for UnityEngine.BoxCollider (Unity engine): an axis-aligned box that Physics.Raycast tests.

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box stays axis-aligned here even when the transform rotates, unlike Unity's
        /// BoxCollider, which turns with its transform.
        /// </summary>
        internal Vector3 Min => transform.TransformPoint(center) - Extent;
        internal Vector3 Max => transform.TransformPoint(center) + Extent;

        Vector3 Extent
        {
            get
            {
                Vector3 a = transform.TransformPoint(center + size / 2) - transform.TransformPoint(center);
                return new Vector3(Mathf.Abs(a.x), Mathf.Abs(a.y), Mathf.Abs(a.z));
            }
        }

        internal Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 min = Min, max = Max;
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }
    }
}
