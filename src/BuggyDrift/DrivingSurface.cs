using UnityEngine;

namespace BuggyDrift
{
    /// <summary>
    /// Holds the surface type as data and has no behaviour of its own.
    /// </summary>
    public class DrivingSurface : MonoBehaviour
    {
        public DrivingSurfaceType drivingSurfaceType;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
