// Stand-in for LeanTween (tweening library): starts tweens and advances them once a frame in game time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject go, LTDescr.Kind kind, Vector3 to, float amount, float time)
    {
        LTDescr d = new LTDescr { go = go, kind = kind, to = to, amount = amount, time = time };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time) { return Add(go, LTDescr.Kind.Move, to, 0f, time); }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { return Add(go, LTDescr.Kind.MoveLocal, to, 0f, time); }
    public static LTDescr moveLocalX(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.MoveLocalX, Vector3.zero, to, time); }
    public static LTDescr moveLocalY(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.MoveLocalY, Vector3.zero, to, time); }
    public static LTDescr scaleY(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.ScaleY, Vector3.zero, to, time); }
    public static LTDescr rotateY(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.RotateY, Vector3.zero, to, time); }
    public static LTDescr rotateAround(GameObject go, Vector3 axis, float degrees, float time) { return Add(go, LTDescr.Kind.RotateAround, axis, degrees, time); }
    public static LTDescr rotateAroundLocal(GameObject go, Vector3 axis, float degrees, float time) { return Add(go, LTDescr.Kind.RotateAroundLocal, axis, degrees, time); }

    public static LTDescr value(GameObject go, Action<Color> callback, Color from, Color to, float time)
    {
        LTDescr d = Add(go, LTDescr.Kind.Value, Vector3.zero, 0f, time);
        d.onColor = callback; d.colorFrom = from; d.colorTo = to;
        return d;
    }

    public static LTDescr delayedCall(float delay, Action action)
    {
        LTDescr d = Add(null, LTDescr.Kind.Call, Vector3.zero, 0f, 0f);
        d.delay = delay; d.onCall = action;
        return d;
    }

    public static void cancelAll()
    {
        foreach (LTDescr d in tweens) d.done = true;
        tweens.Clear();
    }

    public static bool isTweening(GameObject go)
    {
        if (go == null) return false;
        foreach (LTDescr d in tweens) if (!d.done && ReferenceEquals(d.go, go)) return true;
        return false;
    }

    internal static void ResetAll() { cancelAll(); }

    // Called by the engine once a frame, after coroutines. Tweens added meanwhile start next frame.
    internal static void Tick()
    {
        if (tweens.Count == 0) return;
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.done) continue;
            if (d.kind != LTDescr.Kind.Call && d.go == null) { d.done = true; tweens.Remove(d); continue; }
            float step = dt;
            if (d.delay > 0f)
            {
                d.delay -= step;
                if (d.delay > 1e-4f) continue;
                step = Mathf.Max(0f, -d.delay);
                d.delay = 0f;
            }
            if (!d.started) { d.started = true; d.Begin(); }
            if (!d.Step(step)) continue;
            d.done = true;
            tweens.Remove(d);
            if (d.onComplete != null) d.onComplete(d.param);
            if (d.onCall != null) d.onCall();
            if (d.destroyOnComplete && d.go != null) UnityEngine.Object.Destroy(d.go);
        }
    }
}
