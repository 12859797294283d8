// Stand-in for UnityEngine.Events.UnityAction (Unity engine).

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
