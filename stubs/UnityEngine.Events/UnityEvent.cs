// Stand-in for UnityEngine.Events.UnityEvent (Unity engine): a list of listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }

        internal override UnityEventBase Copy()
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            // The copy keeps AddListener listeners, unlike Unity, whose Instantiate copies only
            // persistent ones.
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }
}
