// Stand-in for UnityEngine.Material (Unity engine): a named colour, nothing rendered.

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        public Material(string name) { this.name = name; }
    }
}
