// Stand-in for UnityEngine.GUIStyle (Unity engine): inspector data only.

namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize;
    }
}
