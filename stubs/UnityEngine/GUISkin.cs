// Stand-in for UnityEngine.GUISkin (Unity engine): inspector data only.

namespace UnityEngine
{
    public class GUISkin : Object
    {
    }
}
