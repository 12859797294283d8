// Stand-in for UnityEngine.GUIText (Unity engine, legacy GUI): text drawn at pixelOffset.

namespace UnityEngine
{
    public class GUIText : Behaviour
    {
        public string text;
        public Vector2 pixelOffset;
        public int fontSize;
    }
}
