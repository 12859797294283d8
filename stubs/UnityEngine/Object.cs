// Stand-in for UnityEngine.Object (Unity engine): a destroyed object equals null and an object
// converts to bool; Instantiate copies a whole hierarchy; Destroy takes effect at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Equals compares references, so a destroyed object is not Equal to null even though == says
    /// it is, unlike Unity. ToString uses the short type name. DontDestroyOnLoad marks the root of
    /// a child's hierarchy, where Unity acts only on root objects.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string ownName;

        public virtual string name
        {
            get { return ownName; }
            set { ownName = value; }
        }

        internal virtual bool Alive => !destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || !a.Alive, bn = ReferenceEquals(b, null) || !b.Alive;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)EngineHost.Copy(original, null, true, position, rotation);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)EngineHost.Copy(original, parent, false, Vector3.zero, Quaternion.identity);

        public static T Instantiate<T>(T original) where T : Object =>
            (T)EngineHost.Copy(original, null, false, Vector3.zero, Quaternion.identity);

        public static void Destroy(Object o, float t = 0) => EngineHost.DestroyLater(o, t);

        public static void DestroyImmediate(Object o) => EngineHost.DestroyNow(o);

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                found.AddRange(go.components.Where(type.IsInstanceOfType));
            }
            return found.ToArray();
        }
    }
}
