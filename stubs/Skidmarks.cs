// Stand-in for the Skidmarks effect: stores skid marks, each joined to the one before it, in a ring buffer.
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
    public struct Mark
    {
        public Vector3 position;
        public Vector3 normal;
        public float intensity;
        public int lastIndex; // index of the mark it joins, or -1
    }

    public int maxMarks = 1024;
    public Mark[] marks;
    public int markCount; // marks stored, at most maxMarks
    int next;

    // Stores a mark and returns its index, to pass back as lastIndex for the next mark of the same trail.
    public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
    {
        if (marks == null || marks.Length != maxMarks) { marks = new Mark[maxMarks]; markCount = 0; next = 0; }
        int index = next;
        marks[index] = new Mark { position = pos, normal = normal, intensity = Mathf.Clamp01(intensity), lastIndex = lastIndex };
        next = (next + 1) % maxMarks;
        if (markCount < maxMarks) markCount++;
        return index;
    }
}
