using UnityEngine;

	//Add this script to the game object you want to project decals on.

	public class DS_Decals : Edelweiss.DecalSystem.Decals
	{
		/// <summary>
		/// Renderers created for these decals are DS_DecalsMeshRenderer, not the library base type.
		/// </summary>
		protected override Edelweiss.DecalSystem.DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
		{
			return a_GameObject.AddComponent<DS_DecalsMeshRenderer>();
		}
	}
