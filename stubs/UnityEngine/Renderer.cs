// Stand-in for UnityEngine.Renderer (Unity engine): keeps its materials; nothing is drawn.

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];

        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set
            {
                if (materials.Length == 0) materials = new Material[1];
                materials[0] = value;
            }
        }
    }
}
