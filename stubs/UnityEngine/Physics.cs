// Stand-in for UnityEngine.Physics (Unity engine): Raycast tests the boxes of the active BoxColliders
// (axis-aligned), skipping triggers and boxes the ray starts in.

namespace UnityEngine
{
    /// <summary>
    /// Only BoxColliders can be hit, and their boxes are tested as axis-aligned, so rotation is not
    /// taken into account and other collider shapes are never hit, unlike Unity.
    /// </summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled || box.isTrigger) continue;
                Vector3 min = box.Min, max = box.Max;
                float near = 0, far = maxDistance;
                int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                    if (Mathf.Abs(v) < 1e-8f)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > near) { near = t1; axis = i; }
                    far = Mathf.Min(far, t2);
                    miss = near > far;
                }
                if (miss || axis < 0 || near >= hitInfo.distance) continue;
                Vector3 normal = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
                if (Vector3.Dot(normal, d) > 0) normal = -normal;
                hitInfo = new RaycastHit { point = origin + d * near, normal = normal, distance = near, collider = box };
            }
            return hitInfo.collider != null;
        }
    }
}
