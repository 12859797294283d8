// Stand-in for UnityEngine.MonoBehaviour (Unity engine): message methods are found by name, private
// or public; coroutines are started by name or by enumerator.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)EngineHost.Method(GetType(), methodName, 0).Invoke(this, null));

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine);
    }
}
