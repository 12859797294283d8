// Stand-in for Edelweiss.DecalSystem.DecalsMeshRenderer (decal library): the mesh renderer that draws a Decals object's decals; nothing is drawn here.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
    public class DecalsMeshRenderer : MonoBehaviour
    {
    }
}
