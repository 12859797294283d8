/*
 * Declares an empty subclass of the decal system's projector group, adding no behaviour.
 */
using UnityEngine;

	public class DS_DecalProjectorGroup : Edelweiss.DecalSystem.DecalProjectorGroup
	{
	}
