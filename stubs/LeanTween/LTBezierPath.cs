// Stand-in for LeanTween's LTBezierPath (tweening library): cubic Bézier segments, 4 points each, placed along by ratio.
using UnityEngine;

public class LTBezierPath
{
    readonly Vector3[] pts;
    readonly float[] ends; // path length at the end of each segment
    readonly float length;

    public LTBezierPath(Vector3[] pts)
    {
        this.pts = pts;
        ends = new float[pts.Length / 4];
        for (int s = 0; s < ends.Length; s++)
        {
            Vector3 prev = pts[s * 4];
            for (int i = 1; i <= 20; i++)
            {
                Vector3 p = Segment(s, i / 20f);
                length += (p - prev).magnitude;
                prev = p;
            }
            ends[s] = length;
        }
    }

    Vector3 Segment(int s, float t)
    {
        float u = 1f - t;
        int i = s * 4;
        return pts[i] * (u * u * u) + pts[i + 1] * (3f * u * u * t) + pts[i + 2] * (3f * u * t * t) + pts[i + 3] * (t * t * t);
    }

    public Vector3 point(float ratio)
    {
        if (ends.Length == 0) return pts.Length > 0 ? pts[0] : Vector3.zero;
        float d = Mathf.Clamp01(ratio) * length;
        int s = 0;
        while (s < ends.Length - 1 && d > ends[s]) s++;
        float start = s == 0 ? 0f : ends[s - 1];
        float len = ends[s] - start;
        return Segment(s, len > 0f ? Mathf.Clamp01((d - start) / len) : 0f);
    }

    public void place(Transform t, float ratio, Vector3 worldUp)
    {
        t.position = point(ratio);
        Vector3 dir = point(ratio + 0.001f) - point(ratio - 0.001f);
        if (dir.magnitude > 1e-6f) t.rotation = Quaternion.LookRotation(dir, worldUp);
    }
}
