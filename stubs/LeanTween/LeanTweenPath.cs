// Stand-in for LeanTween's LeanTweenPath (tweening library): a path laid out by this object's child transforms.
using UnityEngine;

public class LeanTweenPath : MonoBehaviour
{
    // World positions of the children, in child order, read now.
    public Vector3[] vec3
    {
        get
        {
            Vector3[] v = new Vector3[transform.childCount];
            for (int i = 0; i < v.Length; i++) v[i] = transform.GetChild(i).position;
            return v;
        }
    }
}
