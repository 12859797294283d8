/*
 * Declares an empty subclass of the decal system's mesh renderer, adding no behaviour.
 */
using UnityEngine;

	public class DS_DecalsMeshRenderer : Edelweiss.DecalSystem.DecalsMeshRenderer
	{
	}
