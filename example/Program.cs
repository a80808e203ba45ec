using System;
using UnityEngine;
using BrataRen.MergeDragons;

/// <summary>
/// Plays the game's part at start: loads the definitions, scenarios and levels with the save
/// folder given as the argument, then prints each level and the totals.
/// </summary>
public static class Program
{
	public static void Main( string[] args )
	{
		Application.persistentDataPath = args[ 0 ];

		MatchObjectDefinition.LoadDefinitions();
		EnemyScenarioDefinition.LoadScenarios();
		LevelDataManager.LoadLevelData();

		foreach( LevelData level in LevelDataManager.LevelData.Values )
		{
			Console.WriteLine( level.LevelID + "\t" + level.NameOnMap + "\tstars " + level.MaxStarsAchieved + "\twon " + level.TimesWon + "\tbest time " + level.BestTime
				+ "\tdead level " + level.GetMapLocationDeadLevel() + "\twins to next reward " + level.GetWinsNeededForNextReward() );
		}

		Console.WriteLine( "Stars earned: " + LevelDataManager.TotalStarsEarned );
		Console.WriteLine( "Levels won: " + LevelDataManager.GetNumLevelsWon() );
		Console.WriteLine( "Dragon power in all camps: " + LevelDataManager.GetTotalDragonPowerInAllCamps() );
		Console.WriteLine( "Rewards unlocked: " + LevelDataManager.UnlockedRewardsYet() );
		Console.WriteLine( "Pick-and-choose rewards allowed: " + LevelDataManager.GetNumPickAndChooseRewardsAllowed() );
	}
}
