// Stand-in for UnityEngine.Collider (Unity engine): contacts come from the host; a disabled collider
// takes no new contact.

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
}
