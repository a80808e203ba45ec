/*
 * Checks how levels are built from the shipped Levels sheet: which rows become levels, how columns
 * parse, the chalice test's energy override, the clamping of a bad sound index and the manager's
 * indexer on known and unknown IDs.
 */
using System.Linq;
using BrataRen.MergeDragons;
using Xunit;

public class LoadTests : LevelTestBase
{
	[Fact]
	public void LoadLevelData_MakesALevelOfEveryRowWithAnID()
	{
		// Clearing first shows that LoadLevelData itself fills the table.
		LevelDataManager.LevelData.Clear();
		LevelDataManager.LoadLevelData();

		Assert.Equal( new[]{ "Level_Grasslands_1", "Level_Grasslands_2", "Level_Grasslands_3", "Home_EggPark" }, LevelDataManager.LevelData.Keys.ToArray() );

		LevelData first = Level( "Level_Grasslands_1" );
		Assert.Same( MatchObjectDefinition.Definitions[ "Egg_Grass" ], first.FreeRewardEgg );
		Assert.True( first.HasStartCameraVars );
		Assert.Equal( 7.6f, first.StartZoom4x3Override );
		Assert.Equal( 120f, first.TimeTarget_Good );
		Assert.Equal( new[]{ "Coins_Small", "Chest_Small" }, first.WindLootData.Loot );
		// ExcelCell's RangeI cast reads "2-5" as min 2 and max 5.
		Assert.Equal( new RangeI( 2, 5 ), first.FreeCoin_CountRange );
		Assert.Equal( 5, first.EnergyCost );

		LevelData second = Level( "Level_Grasslands_2" );
		Assert.False( second.HasStartCameraVars );
		Assert.Null( second.FreeRewardEgg );
		Assert.Same( EnemyScenarioDefinition.Scenarios[ "Scenario_Bats" ], second.EnemyScenario );
		Assert.Same( MatchObjectDefinition.Definitions[ "Chest_Small" ], second.ChallengeReward );
		Assert.Equal( 3, second.EnergyCost ); // the chalice test's cost, not the sheet's 6

		Assert.True( Level( "Home_EggPark" ).IsAHomeArea );
		Assert.Equal( string.Empty, Errors.ToString() );
	}

	[Fact]
	public void LevelData_ClampsAndReportsABadSoundIndex()
	{
		// An index of 9 is reported and replaced by 1.
		LevelData level = TestLevel( "Level ID\tLevel Complete Sound Index", "Level_Test\t9" );

		Assert.Equal( 1, level.LevelCompleteSoundIndex );
		Assert.Contains( "Unsupported Level Complete Music Index: 9", Errors.ToString() );
	}

	[Fact]
	public void Indexer_GivesTheLevel_OrReportsAnUnknownID()
	{
		// A new manager's indexer reads the shared static table; an unknown ID gives null and is
		// named in Errors.
		LevelDataManager manager = new LevelDataManager();

		Assert.Same( Level( "Level_Grasslands_1" ), manager[ "Level_Grasslands_1" ] );
		Assert.Null( manager[ "Level_Nowhere" ] );
		Assert.Contains( "Level_Nowhere", Errors.ToString() );
	}
}
