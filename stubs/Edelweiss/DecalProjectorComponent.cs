// Stand-in for Edelweiss.DecalSystem.DecalProjectorComponent (decal library): a decal projector placed in the scene; nothing is drawn here.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
    public class DecalProjectorComponent : MonoBehaviour
    {
    }
}
