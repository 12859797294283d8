// Stand-in for LeanTween's LTDescr (tweening library): one tween, set up by chained calls and advanced by LeanTween.Tick.
using System;
using UnityEngine;

public class LTDescr
{
    internal enum Kind { Move, MoveLocal, MoveLocalX, MoveLocalY, ScaleY, RotateY, RotateAround, RotateAroundLocal, Value, Call }
    const float EPS = 1e-4f;

    internal Kind kind;
    internal GameObject go;
    internal float time, delay, passed, amount, applied;
    internal Vector3 from, to;
    internal Color colorFrom, colorTo;
    internal Action<Color> onColor;
    internal Action onCall;
    internal Action<object> onComplete;
    internal object param;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal int loops;
    internal bool started, destroyOnComplete, done;

    /// <summary>
    /// LeanTween also has an overload taking a plain Action; this stub takes only
    /// Action&lt;object&gt;, which is passed the setOnCompleteParam value.
    /// </summary>
    public LTDescr setOnComplete(Action<object> onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnCompleteParam(object param) { this.param = param; return this; }
    public LTDescr setEaseInOutSine() { ease = LeanTweenType.easeInOutSine; return this; }
    public LTDescr setEaseInSine() { ease = LeanTweenType.easeInSine; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setLoopPingPong(int count) { loops = count < 0 ? -1 : count; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setDestroyOnComplete(bool destroy) { destroyOnComplete = destroy; return this; }

    // Takes the start value, once the delay is over.
    internal void Begin()
    {
        if (kind == Kind.Call || kind == Kind.Value) return;
        Transform t = go.transform;
        switch (kind)
        {
            case Kind.Move: from = t.position; break;
            case Kind.ScaleY: from = t.localScale; break;
            case Kind.RotateY:
                from = t.localEulerAngles;
                to.y = from.y + (((amount - from.y) % 360f + 540f) % 360f - 180f); // the shorter way round
                break;
            default: from = t.localPosition; break;
        }
    }

    // Advances by step seconds of game time; true when the tween has ended.
    internal bool Step(float step)
    {
        passed += step;
        if (time <= 0f || loops == 0)
        {
            if (passed >= time - EPS) { Apply(1f); return true; }
            Apply(Ease(passed / time));
            return false;
        }
        if (loops > 0 && passed >= 2f * loops * time - EPS) { Apply(0f); return true; }
        if (loops < 0 && passed >= 2f * time) passed -= 2f * time;
        float r = passed / time;
        int leg = (int)r;
        Apply(Ease(leg % 2 == 0 ? r - leg : 1f - (r - leg)));
        return false;
    }

    float Ease(float t)
    {
        t = Mathf.Clamp01(t);
        switch (ease)
        {
            case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case LeanTweenType.easeInOutSine: return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
            case LeanTweenType.easeOutBounce:
                const float n = 7.5625f, d = 2.75f;
                if (t < 1f / d) return n * t * t;
                if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
                if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
                t -= 2.625f / d; return n * t * t + 0.984375f;
            default: return t;
        }
    }

    static float F(float a, float b, float e) { return e >= 1f ? b : a + (b - a) * e; }

    void Apply(float e)
    {
        if (kind == Kind.Call) return;
        if (kind == Kind.Value) { onColor(e >= 1f ? colorTo : Color.Lerp(colorFrom, colorTo, e)); return; }
        Transform t = go.transform;
        Vector3 v;
        switch (kind)
        {
            case Kind.Move: t.position = e >= 1f ? to : from + (to - from) * e; break;
            case Kind.MoveLocal: t.localPosition = e >= 1f ? to : from + (to - from) * e; break;
            case Kind.MoveLocalX: v = t.localPosition; v.x = F(from.x, amount, e); t.localPosition = v; break;
            case Kind.MoveLocalY: v = t.localPosition; v.y = F(from.y, amount, e); t.localPosition = v; break;
            case Kind.ScaleY: v = t.localScale; v.y = F(from.y, amount, e); t.localScale = v; break;
            case Kind.RotateY: t.localEulerAngles = new Vector3(from.x, F(from.y, to.y, e), from.z); break;
            default:
                float a = F(0f, amount, e) - applied;
                applied += a;
                Quaternion q = Quaternion.AngleAxis(a, to);
                if (kind == Kind.RotateAround) t.rotation = q * t.rotation;
                else t.localRotation = t.localRotation * q;
                break;
        }
    }
}
