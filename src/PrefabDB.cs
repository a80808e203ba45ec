using UnityEngine;
using BrataRen.MergeDragons.Gui;

namespace BrataRen.MergeDragons
{
	public static class PrefabDB
	{
		const string k_prefabFolder = "Prefabs/";

		/// <summary>
		/// An unknown name is reported and gives null.
		/// </summary>
		public static GameObject GetPrefab( string name )
		{
			GameObject prefab = Resources.Load<GameObject>( k_prefabFolder + name );
			if( prefab == null )
				GuiManager.ErrorMessage( "No prefab named " + name );

			return prefab;
		}
	}
}
