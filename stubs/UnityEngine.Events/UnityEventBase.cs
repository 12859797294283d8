// Stand-in for UnityEngine.Events.UnityEventBase (Unity engine): copied, not shared, by Instantiate.

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }
}
