using UnityEngine;

	//Add this script to the game object you want to project decals on.

	public class DS_SkinnedDecals : Edelweiss.DecalSystem.SkinnedDecals
	{
		/// <summary>
		/// Renderers created for these skinned decals are DS_SkinnedDecalsMeshRenderer, not the
		/// library base type.
		/// </summary>
		protected override Edelweiss.DecalSystem.SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
		{
			return a_GameObject.AddComponent<DS_SkinnedDecalsMeshRenderer>();
		}
	}
