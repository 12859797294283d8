// Stand-in for Edelweiss.DecalSystem.DecalProjectorGroup (decal library): a group of decal projectors; nothing is drawn here.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
    public class DecalProjectorGroup : MonoBehaviour
    {
    }
}
