using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers the scene builders share: the parts of a scene that the Unity editor would make.
/// </summary>
public static class Kit
{
    /// <summary>A scene object (or, under a prefab, part of it), placed locally under its parent.</summary>
    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3), string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>An object with a component, returning the component.</summary>
    public static T Obj<T>(string name, Transform parent = null, Vector3 position = default(Vector3), string tag = null) where T : Component =>
        Obj(name, parent, position, tag).AddComponent<T>();

    public static GameObject Prefab(string name, string tag = null)
    {
        GameObject go = EngineHost.Prefab(name);
        if (tag != null) go.tag = tag;
        return go;
    }

    public static Camera MainCamera(Vector3 position)
    {
        Camera cam = Obj<Camera>("Main Camera", null, position, "MainCamera");
        cam.gameObject.AddComponent<AudioListener>();
        return cam;
    }

    /// <summary>An AudioSource named after its clip, under an `Audio` object for PlaySound lookups.</summary>
    public static AudioSource Sound(string name, Transform parent)
    {
        AudioSource source = Obj<AudioSource>(name, parent);
        source.clip = new AudioClip(name);
        return source;
    }

    public static AudioClip Clip(string name) => new AudioClip(name);

    public static GameObject UI(string name, Transform parent)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = UI(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick)
    {
        Button b = UI(name, parent).AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static ParticleSystem Particles(string name, Transform parent) => Obj<ParticleSystem>(name, parent);

    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }
}
