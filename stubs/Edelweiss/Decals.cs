// Stand-in for Edelweiss.DecalSystem.Decals (decal library): on Start, makes the child object that renders the decals.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
    public class Decals : MonoBehaviour
    {
        public DecalsMeshRenderer decalsMeshRenderer;

        protected virtual void Start()
        {
            GameObject child = new GameObject("Decals Mesh Renderer");
            child.transform.SetParent(transform);
            child.transform.localPosition = Vector3.zero;
            decalsMeshRenderer = AddDecalsMeshRendererComponentToGameObject(child);
        }

        protected virtual DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
        {
            return a_GameObject.AddComponent<DecalsMeshRenderer>();
        }
    }
}
