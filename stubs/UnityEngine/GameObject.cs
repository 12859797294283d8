// Stand-in for UnityEngine.GameObject (Unity engine): active state through parents, tags, components,
// Find and FindGameObjectsWithTag over active objects only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, SendMessage to an object with no matching method does nothing instead of
    /// logging an error. FindGameObjectsWithTag accepts any string as a tag and gives an empty
    /// array for one that no object carries, where Unity throws for a tag that is not defined.
    /// </summary>
    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool persistent;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool live;
        bool active = true;

        public string tag = "Untagged";

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            bool ui = types.Any(t => t == typeof(RectTransform));
            Attach(ui ? new RectTransform() : new Transform());
            EngineHost.Register(this);
            foreach (Type t in types)
                if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.active) return false;
                return true;
            }
        }

        internal override bool Alive => !destroyed;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            EngineHost.ActiveChanged(this, was);
        }

        internal void SetActiveSilently(bool value) { active = value; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            bool ui = type == typeof(RectTransform) || type.Namespace == "UnityEngine.UI";
            if (ui && !(transform is RectTransform)) EngineHost.MakeRect(this);
            if (type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            EngineHost.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && c.Alive) return t;
            return default(T);
        }

        public T[] GetComponents<T>() => components.Where(c => c.Alive).OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                var m = EngineHost.Method(mb.GetType(), methodName, value == null ? -1 : 1);
                if (m != null) m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject Find(string path) => EngineHost.Find(path);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            EngineHost.LiveObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }
}
