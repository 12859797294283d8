/*
 * Declares an empty subclass of the skinned decal projector group, adding no behaviour.
 */
using UnityEngine;

	public class DS_SkinnedDecalProjectorGroup : Edelweiss.DecalSystem.SkinnedDecalProjectorGroup
	{
	}
