using UnityEngine;

namespace BrataRen.MergeDragons
{
	/// <summary>
	/// A definition of a match object, keyed by ID, from the Definitions tab of _Data_Definitions.
	/// </summary>
	public class MatchObjectDefinition
	{
		const string k_DataResourceFileName = "_Data_Definitions";
		const string k_DefinitionsTabName = "Definitions";

		public static UberDictionary<string, MatchObjectDefinition> Definitions = new UberDictionary<string, MatchObjectDefinition>( "Definitions", "MatchObjectDefinition.cs" );

		string m_prefabName;

		public GameObject Prefab
		{
			get{ return PrefabDB.GetPrefab( m_prefabName ); }
		}

		/// <summary>
		/// Must run before LevelDataManager.LoadLevelData, which looks definitions up by ID.
		/// </summary>
		public static void LoadDefinitions()
		{
			Definitions.Clear();

			foreach( ExcelRow row in new ExcelTextDatabase( k_DataResourceFileName, k_DefinitionsTabName ).Rows )
			{
				MatchObjectDefinition def = new MatchObjectDefinition();
				def.m_prefabName = (string) row[ "Prefab" ];
				Definitions.Add( (string) row[ "ID" ], def );
			}
		}
	}
}
