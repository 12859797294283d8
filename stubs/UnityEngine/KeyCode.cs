// Stand-in for UnityEngine.KeyCode (Unity engine): the keys the scripts and the host use.

namespace UnityEngine
{
    public enum KeyCode
    {
        None, A, D, Space, LeftArrow, RightArrow
    }
}
