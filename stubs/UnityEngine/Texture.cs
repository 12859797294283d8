// Stand-in for UnityEngine.Texture (Unity engine): blank art.

namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
