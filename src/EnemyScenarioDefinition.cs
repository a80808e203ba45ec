namespace BrataRen.MergeDragons
{
	/// <summary>
	/// An enemy scenario a level can start, keyed by ID, from the Scenarios tab of
	/// _Data_EnemyScenarios.
	/// </summary>
	public class EnemyScenarioDefinition
	{
		const string k_DataResourceFileName = "_Data_EnemyScenarios";
		const string k_ScenariosTabName = "Scenarios";

		public static UberDictionary<string, EnemyScenarioDefinition> Scenarios = new UberDictionary<string, EnemyScenarioDefinition>( "Scenarios", "EnemyScenarioDefinition.cs" );

		/// <summary>
		/// Must run before LevelDataManager.LoadLevelData, which looks scenarios up by ID.
		/// </summary>
		public static void LoadScenarios()
		{
			Scenarios.Clear();

			foreach( ExcelRow row in new ExcelTextDatabase( k_DataResourceFileName, k_ScenariosTabName ).Rows )
			{
				Scenarios.Add( (string) row[ "Scenario ID" ], new EnemyScenarioDefinition() );
			}
		}
	}
}
