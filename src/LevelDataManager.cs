/*
 * Keeps a static registry of every LevelData, keyed by level ID and built from the levels sheet,
 * and keeps running star totals over it. Building each LevelData also loads that level's saves, so
 * the totals are re-tallied after loading, after reloading and after each save update. The star
 * totals set how many pick-and-choose rewards are offered, and the instance indexer reads the same
 * static registry.
 */
using UnityEngine;

using BrataRen.MergeDragons;
using BrataRen.MergeDragons.Gui;

public class LevelDataManager
{
	#region Static Functions
	private const string k_DataResourceFileName = "_Data_Levels";
	private const string k_LevelDataTabName = "Levels";

	public const string LevelIDThatRewardsUnlockOn = "Level_Grasslands_3";
	
	public const int k_minPickAndChooseRewardsAllowed = 2;
	public const int k_maxPickAndChooseRewardsAllowed = 10;

	public static int TotalStarsEarned
	{
		get
		{
			return TotalLevelStarsEarned + TotalHomeStarsEarned;
		}
	}

	public static int TotalStarsPossible
	{
		get
		{
			return TotalLevelStarsPossible + TotalHomeStarsPossible;
		}
	}



	/// <summary>
	/// Shared by all callers, and filled only through LoadSheet.
	/// </summary>
	public static UberDictionary<string, LevelData> LevelData = new UberDictionary<string, LevelData>("LevelData", "LevelDataManager.cs");

	public static int TotalLevelStarsEarned = 0;
	public static int TotalLevelStarsPossible = 0;

	public static int TotalHomeStarsEarned = 0;
	public static int TotalHomeStarsPossible = 0;

	public static void LoadLevelData()
	{
		// Each row's constructor loads that level's saves, so the tally that follows sees saved
		// stats.
		LoadSheet( k_LevelDataTabName );

		ReTallyNumStarsEarned();
	}

	public static void ReloadFromSave()
	{
		// Reloading from save will reload strings from LevelData too.
		LevelData.Clear();
		// The registry was cleared first, so each ID is added afresh with newly read row data and
		// saves.
		LoadSheet( k_LevelDataTabName );

		ReTallyNumStarsEarned();
	}
	
	internal static void SaveFileJustUpdated()
	{
		// the save has been verified to be good, but now we need to calc it.
		ReTallyNumStarsEarned();
	}

	/// <summary>
	/// Rows with an empty Level ID are skipped; every other row becomes a LevelData added under its
	/// ID.
	/// </summary>
	static void LoadSheet( string sheetName )
	{
		ExcelTextDatabase dBase = new ExcelTextDatabase( k_DataResourceFileName, sheetName );
		
		string key;
		foreach( ExcelRow row in dBase.Rows )
		{
			key = row[ "Level ID" ].String();
			
			if( key == string.Empty )
				continue;
			
			LevelData.Add( key, new LevelData( row ) );
		}
	}

	public static int GetNumLevelsWon()
	{
		int counter = 0;
		
		foreach( LevelData data in LevelData.Values )
		{
			if( data.EverCompleted )
			{
				counter++;
			}
		}
		
		return counter;
	}

	/// <summary>
	/// Home areas count their saved stars. A home area whose HomeStats is null falls to the level
	/// branch and adds MaxStarsAchieved instead. The "possible" totals add each one's MaxStars the
	/// same way.
	/// </summary>
	static void ReTallyNumStarsEarned()
	{
		// Sums go into locals and are assigned together at the end, so the four public totals
		// change at the same moment.
		int levelStars = 0;
		int homeStars = 0;
		int levelStarsPossible = 0;
		int homeStarsPossible = 0;
		
		foreach( LevelData data in LevelData.Values )
		{
			if( data.IsAHomeArea && data.HomeStats != null )
			{
				homeStars += data.HomeStats.m_starsEarned;
				homeStarsPossible += data.MaxStars;
			}
			else
			{
				levelStars += data.MaxStarsAchieved;
				levelStarsPossible += data.MaxStars;
			}
		}
		
		TotalLevelStarsEarned = levelStars;
		TotalHomeStarsEarned = homeStars;
		TotalLevelStarsPossible = levelStarsPossible;
		TotalHomeStarsPossible = homeStarsPossible;
	}

	public static int GetTotalDragonPowerInAllCamps()
	{
		int dragonPower = 0;
		
		foreach( LevelData data in LevelData.Values )
		{
			if( data.IsAHomeArea && data.HomeStats != null )
			{
				dragonPower += data.HomeStats.m_dragonPower;
			}
		}
		
		return dragonPower;
	}

	/// <summary>
	/// A missing unlock level is reported and treated as unlocked. While that level is being
	/// played, rewards count as unlocked even before its first win; otherwise the level must have
	/// been won at least once.
	/// </summary>
	public static bool UnlockedRewardsYet()
	{
		if( !LevelData.ContainsKey( LevelIDThatRewardsUnlockOn ) )
		{
			GuiManager.ErrorMessage("Could not find Level ID " + LevelIDThatRewardsUnlockOn + " in the LevelData dictionary.");

			return true;
		}

		if( Game.InLevelOrHome && Game.Instance.CurrentLevel.LevelID == LevelIDThatRewardsUnlockOn )
		{
			return true;
		}

		return LevelData[ LevelIDThatRewardsUnlockOn ].EverCompleted;
	}

	/// <summary>
	/// Thresholds on total stars: 0 gives 2, fewer than 25 gives 3, and so on up to 9 below 300;
	/// e.g. 60 stars gives 5, and 300 or more gives 10.
	/// </summary>
	public static int GetNumPickAndChooseRewardsAllowed()
	{
		if( TotalStarsEarned < 1 )
		{
			return k_minPickAndChooseRewardsAllowed;
		}
		else if( TotalStarsEarned < 25 )
		{
			return 3;
		}
		else if( TotalStarsEarned < 50 )
		{
			return 4;
		}
		else if( TotalStarsEarned < 75 )
		{
			return 5;
		}
		else if( TotalStarsEarned < 100 )
		{
			return 6;
		}
		else if( TotalStarsEarned < 150 )
		{
			return 7;
		}
		else if( TotalStarsEarned < 200 )
		{
			return 8;
		}
		else if( TotalStarsEarned < 300 )
		{
			return 9;
		}

		return k_maxPickAndChooseRewardsAllowed;
	}
	#endregion


	/// <summary>
	/// An unknown ID is reported and gives null, so callers must handle a null result.
	/// </summary>
	public LevelData this[ string levelID ] 
	{
		get
		{

			if( LevelData.ContainsKey( levelID ) )
			{
				return LevelData[ levelID ];
			}
			
			GuiManager.ErrorMessage( "Trying to access data for a level [" + levelID + "] that doesn't have data." );

			return null;
		}
	}
	
}
