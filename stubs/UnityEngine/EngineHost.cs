// The host's side of the Unity engine stand-in (not a Unity member): resets the engine, builds
// scenes by build index, makes prefabs, runs frames, and plays the parts of physics contacts, keys,
// touches, taps and UI clicks. Used by examples/Play and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        class Contact
        {
            public GameObject a, b;
            public bool trigger;
            public float speed;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        static readonly List<Contact> contacts = new List<Contact>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<GameObject> built;
        internal static int pendingLoad = -1;
        internal static bool inFrame;

        /// <summary>Every line printed since the last Reset: what a player would see or hear.</summary>
        public static readonly List<string> Printed = new List<string>();

        /// <summary>Whether printed lines also go to the console.</summary>
        public static bool Echo = true;

        public static void Print(string line)
        {
            Printed.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        /// <summary>Clears every object and all engine state; registered scene builders stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            pendingStarts.Clear();
            routines.Clear();
            pendingDestroys.Clear();
            contacts.Clear();
            Printed.Clear();
            pendingLoad = -1;
            Time.ResetAll();
            Input.ResetAll();
            PlayerPrefs.ResetAll();
            Random.ResetAll();
            GUI.ResetAll();
            Application.loadedLevel = 0;
            AudioListener.volume = 1;
            LeanTween.ResetAll();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.ResetAll();
        }

        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        /// <summary>Loads a scene at once: every object not kept by DontDestroyOnLoad goes, the builder
        /// runs, then the new objects wake in the order they were made.</summary>
        public static void LoadScene(int index)
        {
            pendingLoad = -1;
            foreach (GameObject go in objects.ToList())
                if (!go.transform.root.gameObject.persistent) Remove(go);
            Application.loadedLevel = index;
            Time.timeSinceLevelLoad = 0;
            built = new List<GameObject>();
            try
            {
                if (scenes.TryGetValue(index, out Action build)) build();
            }
            finally
            {
                var made = built;
                built = null;
                foreach (GameObject go in made) go.live = true;
                foreach (GameObject go in made)
                    if (IsLive(go) && go.activeInHierarchy)
                        foreach (Component c in go.components.ToList()) Wake(c);
            }
        }

        /// <summary>Makes a prefab: an asset that is never woken nor found; Instantiate copies it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isAsset = true };

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                RunFrame();
            }
            finally
            {
                inFrame = false;
            }
        }

        static void RunFrame()
        {
            Time.BeginFrame();
            StartPending();
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                // Bodies only drift at their set velocity, once per frame by the frame's delta
                // time; unlike Unity, there is no gravity, drag or contact response, and
                // FixedUpdate runs once per frame rather than on a fixed timestep.
                foreach (Rigidbody rb in Live<Rigidbody>())
                    if (rb.velocity != Vector3.zero) rb.transform.position += rb.velocity * Time.deltaTime;
                foreach (Contact c in contacts.ToList())
                    if (contacts.Contains(c)) Notify(c, "Stay");
            }
            Broadcast("Update");
            foreach (Coroutine co in routines.ToList())
            {
                if (!co.owner.Alive || !co.owner.gameObject.activeInHierarchy) routines.Remove(co);
                else if (Time.frameCount >= co.resumeFrame && Time.time >= co.resumeAt - 1e-4f) Advance(co);
            }
            LeanTween.Tick();
            GUI.BeginPass();
            Broadcast("OnGUI");
            GUI.EndPass();
            double now = Time.exactTime + 1e-6;
            foreach (var d in pendingDestroys.ToList())
                if (d.Value <= now)
                {
                    pendingDestroys.Remove(d);
                    DestroyNow(d.Key);
                }
            SweepContacts();
            if (pendingLoad >= 0) LoadScene(pendingLoad);
        }

        /// <summary>Runs the Start calls of the behaviours made since the last frame.</summary>
        static void StartPending()
        {
            foreach (MonoBehaviour mb in pendingStarts.ToList())
            {
                if (!mb.Alive) pendingStarts.Remove(mb);
                else if (mb.isActiveAndEnabled)
                {
                    pendingStarts.Remove(mb);
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        // ---- input ----

        public static void SetKey(string key, bool down) => Input.SetKey(key, down);

        public static void SetTouches(params float[] xs) => Input.SetTouches(xs);

        /// <summary>A tap for the IMGUI buttons of the next frame, in screen pixels from the top left.</summary>
        public static void Tap(float x, float y) => GUI.nextTap = new Vector2(x, y);

        /// <summary>The labels drawn in the last OnGUI pass.</summary>
        public static IReadOnlyList<string> Labels => GUI.labels;

        /// <summary>Clicks a UI button; returns why it cannot be clicked, or null when clicked.</summary>
        public static string Click(Button button)
        {
            // No raycast is made, unlike a click through Unity's EventSystem, so a button covered
            // by another element is still clicked; interactable is read only from the button's own
            // field.
            if (!button.gameObject.activeInHierarchy) return "inactive";
            for (Transform t = button.transform; t != null; t = t.parent)
                if (t.localScale.x == 0 || t.localScale.y == 0) return "scaled to zero";
            if (!button.enabled) return "disabled";
            if (!button.interactable) return "not interactable";
            button.onClick.Invoke();
            return null;
        }

        // ---- contacts ----

        public static void BeginCollision(GameObject a, GameObject b, float speed = 0) => Begin(a, b, false, speed);

        public static void EndCollision(GameObject a, GameObject b) => End(a, b, false);

        public static void BeginTrigger(GameObject a, GameObject b) => Begin(a, b, true, 0);

        public static void EndTrigger(GameObject a, GameObject b) => End(a, b, true);

        /// <summary>Wheel collider touches ground (null: nothing).</summary>
        public static void SetWheelGround(WheelCollider wheel, Collider ground)
        {
            StartPending();
            wheel.ground = ground;
        }

        static bool CanTouch(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            Collider c = go.GetComponent<Collider>();
            Collider2D c2 = go.GetComponent<Collider2D>();
            return (c == null || c.enabled) && (c2 == null || c2.enabled);
        }

        static void Begin(GameObject a, GameObject b, bool trigger, float speed)
        {
            StartPending();
            if (!CanTouch(a) || !CanTouch(b)) return;
            var c = new Contact { a = a, b = b, trigger = trigger, speed = speed };
            contacts.Add(c);
            Notify(c, "Enter");
        }

        static void End(GameObject a, GameObject b, bool trigger)
        {
            var c = contacts.FirstOrDefault(x => x.trigger == trigger && (x.a == a && x.b == b || x.a == b && x.b == a));
            if (c == null) return;
            contacts.Remove(c);
            Notify(c, "Exit");
        }

        static void Notify(Contact c, string phase)
        {
            if (c.trigger)
            {
                SendTrigger(c.a, c.b, "OnTrigger" + phase);
                SendTrigger(c.b, c.a, "OnTrigger" + phase);
            }
            else
            {
                SendCollision(c.a, c.b, "OnCollision" + phase, c.speed);
                SendCollision(c.b, c.a, "OnCollision" + phase, c.speed);
            }
        }

        static void SweepContacts()
        {
            foreach (Contact c in contacts.ToList())
                if (!c.a.Alive || !c.b.Alive || !c.a.activeInHierarchy || !c.b.activeInHierarchy)
                {
                    contacts.Remove(c);
                    Notify(c, "Exit");
                }
        }

        static void SendCollision(GameObject to, GameObject other, string message, float speed)
        {
            if (!to.Alive || !to.activeInHierarchy || !other.Alive) return;
            Collider oc = other.GetComponent<Collider>();
            Vector3 point = other.transform.position;
            if (oc is BoxCollider box) point = box.ClosestPoint(to.transform.position);
            Vector3 normal = (to.transform.position - point).normalized;
            if (normal == Vector3.zero) normal = Vector3.up;
            Vector3 va = to.GetComponent<Rigidbody>()?.velocity ?? Vector3.zero, vb = other.GetComponent<Rigidbody>()?.velocity ?? Vector3.zero;
            Vector3 rel = va - vb;
            if (speed > 0) rel = (rel == Vector3.zero ? normal : rel.normalized) * speed;
            var collision = new Collision
            {
                gameObject = other, collider = oc, transform = other.transform, rigidbody = other.GetComponent<Rigidbody>(),
                relativeVelocity = rel, contacts = new[] { new ContactPoint { point = point, normal = normal } },
            };
            Send(to, message, collision);
        }

        static void SendTrigger(GameObject to, GameObject other, string message)
        {
            if (!to.Alive || !to.activeInHierarchy || !other.Alive) return;
            Collider c = other.GetComponent<Collider>();
            if (c != null) Send(to, message, c);
            Collider2D c2 = other.GetComponent<Collider2D>();
            if (c2 != null) Send(to, message + "2D", c2);
        }

        static void Send(GameObject to, string message, object arg)
        {
            foreach (MonoBehaviour mb in to.components.OfType<MonoBehaviour>().ToList())
                if (mb.Alive && to.activeInHierarchy) Call(mb, message, arg);
        }

        // ---- finding ----

        internal static bool IsLive(GameObject go) => go.live && !go.destroyed && !go.transform.root.gameObject.isAsset;

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(IsLive).ToList();

        static IEnumerable<T> Live<T>() => LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        internal static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            var pool = LiveObjects();
            foreach (GameObject go in pool)
            {
                if (go.name != parts[0]) continue;
                Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        /// <summary>Finds a scene object by path as GameObject.Find does, inactive objects too; a part
        /// ending in [N] names the Nth object of that name under its parent, counting from 1.</summary>
        public static GameObject FindAny(string path)
        {
            List<Transform> at = null;
            foreach (string part in path.Split('/'))
            {
                Match m = Regex.Match(part, @"^(.*)\[(\d+)\]$");
                string name = m.Success ? m.Groups[1].Value : part;
                int n = m.Success ? int.Parse(m.Groups[2].Value) : 0;
                var groups = at == null ? new[] { LiveObjects().Select(g => g.transform) } : at.Select(t => t.children.AsEnumerable());
                at = groups.SelectMany(g => g.Where(t => t.name == name).Skip(Math.Max(n - 1, 0)).Take(n > 0 ? 1 : int.MaxValue)).ToList();
            }
            return at.FirstOrDefault()?.gameObject;
        }

        // ---- life cycle ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.live = built == null;
            built?.Add(go);
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static void ComponentAdded(Component c)
        {
            if (IsLive(c.gameObject) && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (!c.Alive) return;
            if (!c.awoken)
            {
                c.awoken = true;
                c.OnWake();
                if (c is MonoBehaviour) Call((MonoBehaviour)c, "Awake");
            }
            if (c is Behaviour b && b.enabled && c.Alive && c.gameObject.activeInHierarchy)
            {
                if (c is MonoBehaviour mb)
                {
                    Call(mb, "OnEnable");
                    if (!mb.startQueued)
                    {
                        mb.startQueued = true;
                        pendingStarts.Add(mb);
                    }
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!IsLive(go) || was == go.activeInHierarchy) return;
            foreach (GameObject g in Tree(go))
            {
                if (!g.activeSelf) continue;
                foreach (Component c in g.components.ToList())
                {
                    if (!g.activeInHierarchy) break;
                    if (was) { if (c is MonoBehaviour mb && mb.enabled && mb.awoken) Call(mb, "OnDisable"); }
                    else Wake(c);
                }
            }
            if (was) SweepContacts();
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!IsLive(b.gameObject) || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b);
            else if (b is MonoBehaviour mb && mb.awoken) Call(mb, "OnDisable");
        }

        internal static void MakeRect(GameObject go)
        {
            Transform old = go.transform;
            var rt = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rt.owner = go;
            rt.parentTransform = old.parentTransform;
            rt.children = old.children;
            foreach (Transform child in rt.children) child.parentTransform = rt;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            go.components[0] = rt;
        }

        internal static void DestroyLater(Object o, float t)
        {
            if (o != null) pendingDestroys.Add(new KeyValuePair<Object, double>(o, Time.exactTime + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go) Remove(go);
            else if (o is Component c)
            {
                if (c is Transform) { Remove(c.gameObject); return; }
                // A destroyed component gets OnDisable but never OnDestroy, unlike Unity, which
                // also calls OnDestroy.
                if (c is MonoBehaviour mb && mb.awoken && mb.isActiveAndEnabled) Call(mb, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
            SweepContacts();
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            // Removing a game object here, whether by Destroy or by a scene load, sends no
            // OnDisable or OnDestroy to any of its scripts, unlike Unity, which calls both on the
            // awoken ones.
            foreach (GameObject g in Tree(go).ToList())
            {
                g.destroyed = true;
                objects.Remove(g);
            }
            go.transform.parentTransform?.children.Remove(go.transform);
            go.transform.parentTransform = null;
        }

        // ---- copying (Instantiate) ----

        internal static Object Copy(Object original, Transform parent, bool useWorld, Vector3 position, Quaternion rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject root = CloneTree(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            root.name = src.name + "(Clone)";
            if (parent != null)
            {
                root.transform.parentTransform = parent;
                parent.children.Add(root.transform);
            }
            if (useWorld)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            if (IsLive(root) && root.activeInHierarchy)
                foreach (GameObject g in Tree(root))
                    if (g.activeInHierarchy)
                        foreach (Component c in g.components.ToList()) Wake(c);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            go.tag = src.tag;
            go.SetActiveSilently(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array arr)
            {
                var na = (Array)arr.Clone();
                if (!arr.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < na.Length; i++) na.SetValue(Remap(arr.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) nl.Add(Remap(item, map));
                return nl;
            }
            if (v is Events.UnityEventBase e) return e.Copy();
            // Other references, such as a dictionary or a plain class instance, end up shared by
            // original and copy, whereas Unity copies a Serializable class by value and does not
            // copy a dictionary at all.
            return v;
        }

        // ---- messages and coroutines ----

        internal static MethodInfo Method(Type type, string name, int argc)
        {
            string key = type.FullName + ":" + name + ":" + argc;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (argc < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == argc));
            return methods[key] = found;
        }

        static void Call(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), message, -1);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartRoutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame plays on.
                Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in LiveObjects())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (mb.started && mb.Alive && mb.isActiveAndEnabled) Call(mb, message);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            routines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            if (!co.routine.MoveNext())
            {
                routines.Remove(co);
                return;
            }
            co.resumeFrame = Time.frameCount + 1;
            // Only WaitForSeconds holds a coroutine past the next frame: a yielded null,
            // WaitForEndOfFrame or nested Coroutine all resume on the next frame, whereas Unity
            // resumes WaitForEndOfFrame at the end of the same frame and waits for a nested
            // coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }
}
