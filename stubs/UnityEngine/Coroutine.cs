// Stand-in for UnityEngine.Coroutine (Unity engine): a running coroutine, advanced each frame by the engine.
using System.Collections;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
    }
}
