// Stand-in for UnityEngine.UI.Text (Unity UI): a string, nothing drawn.

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
