// Stand-in for UnityEngine.Touch (Unity engine).

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }
}
