// Stand-in for UnityEngine.GUITexture (Unity engine, legacy GUI): a texture drawn at pixelInset.

namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }
}
