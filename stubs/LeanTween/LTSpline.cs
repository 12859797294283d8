// Stand-in for LeanTween's LTSpline (tweening library): a Catmull-Rom curve through its points, placed along by arc-length ratio.
using UnityEngine;

public class LTSpline
{
    public float distance;
    readonly Vector3[] samples; // dense polyline along the curve
    readonly float[] at;        // arc length at each sample

    public LTSpline(Vector3[] pts)
    {
        const int per = 20;
        int segs = Mathf.Max(0, pts.Length - 1);
        samples = new Vector3[segs * per + 1];
        at = new float[samples.Length];
        samples[0] = pts.Length > 0 ? pts[0] : Vector3.zero;
        for (int s = 0; s < segs; s++)
        {
            // LeanTween's spline uses its first and last points only as control points and needs
            // at least four. This stub accepts any count and runs from the first point to the
            // last, using an end point again as its own missing neighbour.
            Vector3 p0 = pts[Mathf.Max(s - 1, 0)], p1 = pts[s], p2 = pts[s + 1], p3 = pts[Mathf.Min(s + 2, pts.Length - 1)];
            for (int i = 1; i <= per; i++)
            {
                float t = i / (float)per, t2 = t * t, t3 = t2 * t;
                int k = s * per + i;
                samples[k] = 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
                distance += (samples[k] - samples[k - 1]).magnitude;
                at[k] = distance;
            }
        }
    }

    // Index of the polyline piece holding arc length d, and the fraction along it.
    int Piece(float ratio, out float f)
    {
        float d = Mathf.Clamp01(ratio) * distance;
        int i = 0;
        while (i < samples.Length - 2 && d > at[i + 1]) i++;
        float len = samples.Length > 1 ? at[i + 1] - at[i] : 0f;
        f = len > 0f ? Mathf.Clamp01((d - at[i]) / len) : 0f;
        return i;
    }

    public void place(Transform t, float ratio)
    {
        float f;
        int i = Piece(ratio, out f);
        if (samples.Length < 2) { t.position = samples[0]; return; }
        Vector3 dir = samples[i + 1] - samples[i];
        t.position = samples[i] + dir * f;
        if (dir.magnitude > 1e-6f) t.rotation = Quaternion.LookRotation(dir, Vector3.up);
    }

    public float ratioAtPoint(Vector3 p)
    {
        if (distance <= 0f) return 0f;
        float best = float.MaxValue, bestAt = 0f;
        for (int i = 0; i < samples.Length - 1; i++)
        {
            Vector3 a = samples[i], ab = samples[i + 1] - a;
            float len = ab.magnitude;
            float along = len > 0f ? Mathf.Clamp(Vector3.Dot(p - a, ab) / len, 0f, len) : 0f;
            float dist = (a + (len > 0f ? ab * (along / len) : Vector3.zero) - p).magnitude;
            if (dist < best) { best = dist; bestAt = at[i] + along; }
        }
        return bestAt / distance;
    }
}
