// Stand-in for UnityEngine.UI.Image (Unity UI): a tint, nothing drawn.

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}
