// Stand-in for UnityEngine.MeshRenderer (Unity engine).

namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
