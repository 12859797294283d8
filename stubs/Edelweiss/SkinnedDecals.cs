// Stand-in for Edelweiss.DecalSystem.SkinnedDecals (decal library): on Start, makes the child object that renders the skinned decals.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
    public class SkinnedDecals : MonoBehaviour
    {
        public SkinnedDecalsMeshRenderer skinnedDecalsMeshRenderer;

        protected virtual void Start()
        {
            GameObject child = new GameObject("Skinned Decals Mesh Renderer");
            child.transform.SetParent(transform);
            child.transform.localPosition = Vector3.zero;
            skinnedDecalsMeshRenderer = AddSkinnedDecalsMeshRendererComponentToGameObject(child);
        }

        protected virtual SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
        {
            return a_GameObject.AddComponent<SkinnedDecalsMeshRenderer>();
        }
    }
}
