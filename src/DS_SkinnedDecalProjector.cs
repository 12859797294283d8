/*
 * Declares an empty subclass of the skinned decal projector component, adding no behaviour.
 */
using UnityEngine;

	public class DS_SkinnedDecalProjector : Edelweiss.DecalSystem.SkinnedDecalProjectorComponent
	{
	}
