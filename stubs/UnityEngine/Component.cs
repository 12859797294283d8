// Stand-in for UnityEngine.Component (Unity engine): GetComponent matches base classes.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        [NonSerialized] internal bool awoken, started, startQueued;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        internal override bool Alive => !destroyed && owner != null && owner.Alive;

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

        /// <summary>Called by the engine when the component wakes (its Awake time).</summary>
        internal virtual void OnWake() { }
    }
}
