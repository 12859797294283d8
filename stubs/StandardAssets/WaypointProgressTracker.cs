// Stand-in for Unity Standard Assets' WaypointProgressTracker: only the target the AI car steers at, set by the scene.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class WaypointProgressTracker : MonoBehaviour
    {
        public Transform target;
    }
}
