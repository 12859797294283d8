// Stand-in for Edelweiss.DecalSystem.SkinnedDecalProjectorComponent (decal library): a skinned decal projector placed in the scene; nothing is drawn here.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
    public class SkinnedDecalProjectorComponent : MonoBehaviour
    {
    }
}
