// Stand-in for Edelweiss.DecalSystem.SkinnedDecalsMeshRenderer (decal library): the mesh renderer that draws a SkinnedDecals object's decals; nothing is drawn here.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
    public class SkinnedDecalsMeshRenderer : MonoBehaviour
    {
    }
}
