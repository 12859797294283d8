// Stand-in for Edelweiss.DecalSystem.SkinnedDecalProjectorGroup (decal library): a group of skinned decal projectors; nothing is drawn here.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
    public class SkinnedDecalProjectorGroup : MonoBehaviour
    {
    }
}
