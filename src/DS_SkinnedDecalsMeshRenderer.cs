/*
 * Declares an empty subclass of the skinned decals mesh renderer, adding no behaviour.
 */
using UnityEngine;

	public class DS_SkinnedDecalsMeshRenderer : Edelweiss.DecalSystem.SkinnedDecalsMeshRenderer
	{
	}
