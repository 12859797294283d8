// Stand-in for UnityEngine.RectTransform (Unity engine): a UI object's transform; anchoredPosition
// is its local x and y.

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
