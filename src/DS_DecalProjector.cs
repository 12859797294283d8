/*
 * Declares an empty subclass of the decal system's projector component, adding no behaviour.
 */
using UnityEngine;

	public class DS_DecalProjector : Edelweiss.DecalSystem.DecalProjectorComponent
	{
	}
