// Stand-in for UnityEngine.Camera (Unity engine): no rendering; main is the first active camera
// tagged MainCamera.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public static Camera main =>
            FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
    }
}
