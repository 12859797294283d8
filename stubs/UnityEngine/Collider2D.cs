// Stand-in for UnityEngine.Collider2D (Unity engine): trigger contacts come from the host.

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
