// Stand-in for UnityEngine.Texture2D (Unity engine): blank art.

namespace UnityEngine
{
    public class Texture2D : Texture
    {
    }
}
