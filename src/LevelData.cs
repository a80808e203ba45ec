/*
 * Holds one map level's or home area's configuration, read from a spreadsheet row in the
 * constructor, together with the player's saved stats for it, which the constructor loads last
 * from per-level files and falls back to a backup copy if reading fails. Normal levels take their
 * star goals straight from ActiveStarGoals. Home areas keep up to three ordered goal chains, and
 * TryUpdateActiveGoalSetIfChainsExist turns these into one active goal per chain. Progress rewards
 * cycle through three tiers whose win requirement grows with each cycle. Derived properties turn
 * the config and stats into display names, reward picks, sounds and a map dead level for other
 * code.
 */
using UnityEngine;
using System.Collections.Generic;

using BrataRen.MergeDragons;
using BrataRen.MergeDragons.Gui;

public class LevelData
{
	#region Member Variables
	/// <summary>
	/// Multiplier applied to TimeTarget_Good to seed BestTime when no save exists; e.g. a 120
	/// second Good target gives a default best time of 180 seconds.
	/// </summary>
	public static float k_goodTimeMultForDefaultBestTime = 1.5f;
	/// <summary>
	/// Progress reward tuning: wins needed for the first, second and third reward of a cycle, each
	/// raised by k_winRequirementIncrement for every full cycle of three already collected.
	/// </summary>
	public static int k_baseWinsToReward1 = 3;
	public static int k_baseWinsToReward2 = 5;
	public static int k_baseWinsToReward3 = 8;
	public static int k_winRequirementIncrement = 2;
	public static RangeI k_countRangePerNormalFreeItem;
	public static float k_chanceOfFreeEggChest;
	public static float k_chanceOfFreeEggVaultInsteadOfChest;
	/// <summary>
	/// Shared prefab names for the second and third progress rewards; only the first reward's name
	/// comes from the level's own row.
	/// </summary>
	public static string k_levelProgressReward2 = "ProgressReward_Chest";
	public static string k_levelProgressReward3 = "ProgressReward_Vault";
	public const float k_secondsFor_VeryQuick = 60f;
	public const float k_secondsFor_Quick = 180f;
	public const float k_secondsFor_Medium = 360f;
	public const float k_secondsFor_MediumLong = 720f;

	/// <summary>
	/// Placeholder in localized banner and map-name text that DoLevelNameAndBannerSubstitutions
	/// replaces with LevelChainNumber.
	/// </summary>
	const string k_NUMBER_SIGN = "{#}";
	const string k_levelDataTagSuffix = "_stats";
	const string k_homeStatsFileSuffix = "_homeStats";

	// Member vars modified.
	public int MaxStarsAchieved; // e.g. 0-3
	/// <summary>
	/// These counters, with MaxStarsAchieved and BestTime, are the saved per-level stats that
	/// GetSaveDataObject and InitWithSaveFileData copy to and from SaveData_LevelStats.
	/// </summary>
	public int HighScore = 0;
	public int TimesWon = 0;
	public int TimesWonSinceLastReward = 0;
	public int NumProgressRewardsCollected = 0;
	public int TimesLost = 0;
	public int TimesExitedWithoutEnd = 0; // each "Exit to map" command without an end

	public bool IsSecret; // some levels are accessed only through some random means or other hidden triggers
	public bool IsTest;

	/// <summary>
	/// Assigned only by TryLoadHomeStats for home areas; it keeps its previous value, null at
	/// first, when no home stats file can be read, and LevelDataManager checks for null before
	/// tallying home stars.
	/// </summary>
	public SaveData_HomeStats HomeStats;

	// Home
	public UberDictionary<string, Goal> AllGoalsIDMap;
	/// <summary>
	/// Chain goals grouped by chain, each list in the order AddChainGoal received them; created
	/// lazily, so null until the first chain goal is added.
	/// </summary>
	public UberDictionary<GoalChainID, List<Goal>> ChainGoals = null;

	#endregion
	public string LevelID;


	// All Levels
	// public member variables
	public List<Goal> ActiveStarGoals = new List<Goal>();
	public UberDictionary<FogGroupID, Goal> FogGoals = new UberDictionary<FogGroupID, Goal>("FogGoals", "LevelData.cs");
	public int MapVersion = -1;

	/// <summary>
	/// Text put in place of the number placeholder; left empty when the row has no chain number, in
	/// which case substitution is skipped.
	/// </summary>
	string LevelChainNumber = string.Empty;

	public string LevelCompletion_PrefabName;
	public int LevelCompletion_PrefabAmount;

	public EnemyScenarioDefinition EnemyScenario;
	public WindLoot WindLootData;

	public GameObject GoalRewardPrefab;
	public string[] TimedChests_BasicSize;
	public string[] TimedChests_BigSize;
	public string LevelLootPrefix;

	string m_locKey_levelBanner = string.Empty;
	string m_locKey_nameOnMapOverride = string.Empty;
	/// <summary>
	/// The constructor overwrites this default from the row and sets any value outside 1..5 to 1.
	/// </summary>
	public int LevelCompleteSoundIndex = 3;

	public bool IsAHomeArea; // Is this a home level? (Egg Park, Fairy City, etc)

	public EventTypeID EventType; // Event type for event only levels. Set to type below to have it be a normal level.

	public bool Saves; // Does this level save a max score when completed?
	public bool StartsVisible; // Should it initialize visible, or invisible? e.g. Homes would be true, most levels false.

	public string TomeTipID = string.Empty;
	public bool ShowArrowOnTomeTip;
	public string LevelStartTipID = string.Empty;

	// Score multipliers
	public float TimeTarget_Good;
	public float TimeTarget_Great;
	public float TimeTarget_Epic;
	public int ScoreTarget_Good;
	public int ScoreTarget_Great;
	public int ScoreTarget_Epic;

	// stuff for nests etc.
	public int EnergyCost; // e.g. 5

	// Rewards
	public string LevelProgressReward1 = string.Empty;
	public MatchObjectDefinition FreeRewardEgg;
	public MatchObjectDefinition RareRewardEgg;
	public MatchObjectDefinition FreeReward_Chance1;
	public MatchObjectDefinition FreeReward_Chance2;
	public MatchObjectDefinition PremiumReward;
	public float PremiumRewardChance;
	public int MusicTrackIndex = -1;
	public MatchObjectDefinition FreeCoin1;
	public RangeI FreeCoin_CountRange;

	public bool CreationLootDisabled;

	public MatchObjectDefinition EliteReward_Nest;
	public MatchObjectDefinition ExaltedReward_Nest;

	public int MaxFreeLoot;

	// the map will attempt to start the camera off at this position, then compensate if the camera
	// is too far to the right/left to get the map filling the screen
	public Vector3 StartCameraVars;
	public float StartZoom4x3Override; // if > 0, use this zoom at 4x3 res instead of the StartCameraVars.z
	public const float StartZoomMultiplierIf4x3 = 1.267f;
	public bool HasStartCameraVars = false;

	public bool IsChallenge;

	MatchObjectDefinition m_challengeReward;
	/// <summary>
	/// Falls back to FreeReward_Chance1 when no challenge reward was read, which is the case for
	/// every non-challenge level because the constructor reads it only when IsChallenge is set.
	/// </summary>
	public MatchObjectDefinition ChallengeReward
	{
		get{ return ( m_challengeReward != null ? m_challengeReward : FreeReward_Chance1 ); }
	}
	public float ChallengeTimeLimitSecondsPurchase = 60f;

	/// <summary>
	/// Challenges reuse the Great time target as their time limit.
	/// </summary>
	public float ChallengeTimeLimit
	{
		get{ return TimeTarget_Great; }
	}

	public List<string> ShopTags = null;
	public int ChallengeRewardDupeCostGems;

	public string RewardPrefabNameEarned = string.Empty;

	/// <summary>
	/// Maps progress to an index into Component_FilledWithDeath.LowToHighDeadLevels, where a higher
	/// value means more of it. With stars, the share of "stars achieved plus one for having won"
	/// out of MaxStars + 1 is inverted and truncated: with 4 dead levels, 3 max stars, 1 achieved
	/// and a win gives 2/4 = 0.5, so 2; all stars plus a win gives 0. With no stars defined, an
	/// unbeaten level gets the maximum and a beaten one 0.
	/// </summary>
	public int GetMapLocationDeadLevel()
	{
		int maxPossible = Component_FilledWithDeath.LowToHighDeadLevels.Count;

		if( MaxStars <= 0 )
		{
			if( TimesWon <= 0 )
				return maxPossible;
			else
				return 0;
		}

		float hasBeenBeat = ( TimesWon > 0 ) ? 1f : 0f;
		float pct = ( MaxStarsAchieved + hasBeenBeat ) / ( MaxStars + 1f );
		pct = 1f - pct;

		return (int)(pct * maxPossible);
	}

	/// <summary>
	/// Indexes 1 to 4 play their own clip and every other value plays clip 5, all at full volume.
	/// </summary>
	public void PlayLevelCompleteSound()
	{
		float vol = 1f;

		if( LevelCompleteSoundIndex == 1 )
		{
			Singleton<AudioManager>.Instance.Play( Singleton<AudioManager>.Instance.SFX_LevelComplete_1, vol );
		}
		else if( LevelCompleteSoundIndex == 2 )
		{
			Singleton<AudioManager>.Instance.Play( Singleton<AudioManager>.Instance.SFX_LevelComplete_2, vol );
		}
		else if( LevelCompleteSoundIndex == 3 )
		{
			Singleton<AudioManager>.Instance.Play( Singleton<AudioManager>.Instance.SFX_LevelComplete_3, vol );
		}
		else if( LevelCompleteSoundIndex == 4 )
		{
			Singleton<AudioManager>.Instance.Play( Singleton<AudioManager>.Instance.SFX_LevelComplete_4, vol );
		}
		else // 5
		{
			Singleton<AudioManager>.Instance.Play( Singleton<AudioManager>.Instance.SFX_LevelComplete_5, vol );
		}
	}

	public bool EverCompleted
	{
		get{ return (TimesWon > 0); }
	}

	public int TimesPlayed
	{
		get{ return TimesWon + TimesLost; }
	}

	/// <summary>
	/// Home areas count every goal in all chains, while normal levels count only the goals
	/// currently in ActiveStarGoals.
	/// </summary>
	public int MaxStars
	{
		get{ return IsAHomeArea ? GoalChainTotalCount : ActiveStarGoals.Count; }
	}

	/// <summary>
	/// Starts at -1 and is replaced by the loaded save, or by the default from
	/// NoSaveFile_SetDefaults.
	/// </summary>
	public float BestTime = -1f;

	/// <summary>
	/// For home areas a new list of chains A, B and C concatenated is built on each call; for
	/// normal levels the live ActiveStarGoals list itself is returned, so changes to it affect the
	/// level.
	/// </summary>
	public List<Goal> AllStarGoals
	{
		get
		{
			if( IsAHomeArea )
			{
				List<Goal> allGoals = new List<Goal>();

				if( HasGoalChainA )
					allGoals.AddRange( GoalChainA );
				if( HasGoalChainB )
					allGoals.AddRange( GoalChainB );
				if( HasGoalChainC )
					allGoals.AddRange( GoalChainC );

				return allGoals;
			}
			else
			{
				return ActiveStarGoals;
			}
		}
	}

	public int GoalsCompleteInCurrentStarSet
	{
		get{ return CountCompleteGoalsInList( ActiveStarGoals ); }
	}

	public int GoalsCompleteTotal
	{
		get{ return IsAHomeArea ? GoalsCompleteInAllChains : GoalsCompleteInCurrentStarSet; }
	}

	#region Goal Chain Stuff
	// GOAL CHAIN STUFF
	//
	// Goal Chains let us use special level art elements to denote how many of a certain
	// type of goal have been accomplished in a home area.
	// Each chain is a set of quests of an arbitrary length.
	//
	// In egg park (as of this writing), we have three chains:
	// a 4 quest chain about building stuff
	// a 4 quest chain about planting stuff,
	// and a 2 quest chain about gnomes.
	// 
	// - Add a quest to a level data via AddChainGoal( Goal goal ).
	// - After game has an EOC result,  call TryUpdateActiveGoalSetIfChainsExist() to check if the
	//   next goal needs to be set up.

	public List<Goal> GoalChainA
	{
		// The chain accessors return null, not an empty list, when ChainGoals is unset or lacks
		// that chain, so callers test HasGoalChainX or use the Count and Complete variants, which
		// treat null as zero.
		get{ return (ChainGoals != null && ChainGoals.ContainsKey( GoalChainID.A )) ? ChainGoals[ GoalChainID.A ] : null; }
	}
	public List<Goal> GoalChainB
	{
		get{ return (ChainGoals != null && ChainGoals.ContainsKey( GoalChainID.B )) ? ChainGoals[ GoalChainID.B ] : null; }
	}
	public List<Goal> GoalChainC
	{
		get{ return (ChainGoals != null && ChainGoals.ContainsKey( GoalChainID.C )) ? ChainGoals[ GoalChainID.C ] : null; }
	}
	public bool HasGoalChainA
	{
		get{ return ( GoalChainA != null && GoalChainA.Count > 0 ); }
	}
	public bool HasGoalChainB
	{
		get{ return ( GoalChainB != null && GoalChainB.Count > 0 ); }
	}
	public bool HasGoalChainC
	{
		get{ return ( GoalChainC != null && GoalChainC.Count > 0 ); }
	}
	public bool HasAnyGoalChains
	{
		get{ return HasGoalChainA || HasGoalChainB || HasGoalChainC; }
	}
	public int GoalChainCountA
	{
		get{ return (GoalChainA == null) ? 0 : GoalChainA.Count; }
	}
	public int GoalChainCountB
	{
		get{ return (GoalChainB == null) ? 0 : GoalChainB.Count; }
	}
	public int GoalChainCountC
	{
		get{ return (GoalChainC == null) ? 0 : GoalChainC.Count; }
	}
	public int GoalChainTotalCount
	{
		get{ return GoalChainCountA + GoalChainCountB + GoalChainCountC; }
	}

	// the count should be done by list, so that it's not possible for ONE goal in chain A and TWO goals in chain B
	// to count as being the same as TWO goals in chain A and ONE goal in chain B.
	public int GoalsCompleteInChainA	{ get{ return CountCompleteGoalsInList( GoalChainA ); } }
	public int GoalsCompleteInChainB	{ get{ return CountCompleteGoalsInList( GoalChainB ); } }
	public int GoalsCompleteInChainC	{ get{ return CountCompleteGoalsInList( GoalChainC ); } }
	public int GoalsCompleteInAllChains	{ get{ return GoalsCompleteInChainA + GoalsCompleteInChainB + GoalsCompleteInChainC; } }

	/// <summary>
	/// An empty key gives empty text without a localization lookup; otherwise the localized text is
	/// passed through placeholder substitution.
	/// </summary>
	public string LevelBanner
	{
		get{ return m_locKey_levelBanner == string.Empty ? string.Empty : DoLevelNameAndBannerSubstitutions( I2.Loc.ScriptLocalization.Get( m_locKey_levelBanner ) ); }
	}

	string NameOnMapOverride
	{
		get{ return m_locKey_nameOnMapOverride == string.Empty ? string.Empty : DoLevelNameAndBannerSubstitutions( I2.Loc.ScriptLocalization.Get( m_locKey_nameOnMapOverride ) ); }
	}

	/// <summary>
	/// Uses the map-name override when its key yields text, else the banner.
	/// </summary>
	public string NameOnMap
	{
		get{ return NameOnMapOverride == string.Empty ? LevelBanner : NameOnMapOverride;}
	}

	/// <summary>
	/// Without a chain number the text is returned as is, and debug builds only report a leftover
	/// placeholder or a stray brace. With a chain number, every placeholder is replaced before the
	/// debug brace check, so any brace that remains signals malformed text.
	/// </summary>
	string DoLevelNameAndBannerSubstitutions( string targetString )
	{
		if( LevelChainNumber == string.Empty )
		{
			if( Debug.isDebugBuild )
			{
				if( targetString.Contains( k_NUMBER_SIGN ) )
				{
					GuiManager.ErrorMessage("Level contains replacement string, but has no Level Chain Number set: " + targetString + " in level ID " + LevelID );
				}
				else if( targetString.Contains( "{" ) || targetString.Contains( "}" ) )
				{
					GuiManager.ErrorMessage("Level contains malformed string, with odd brace: " + targetString + " in level ID " + LevelID );
				}
			}

			return targetString;
		}

		// e.g. "Grasslands {#}" with chain number "3" becomes "Grasslands 3".
		targetString = targetString.Replace( k_NUMBER_SIGN, LevelChainNumber );

		if( Debug.isDebugBuild )
		{
			if( targetString.Contains( "{" ) || targetString.Contains( "}" ) )
			{
				GuiManager.ErrorMessage("Level contains malformed string, with odd brace: " + targetString + " in level ID " + LevelID );
			}
		}

		return targetString;
	}


	// UTILITY

	public bool HasWinCondition
	{
		get{ return ( LevelCompletion_PrefabName != string.Empty ); }
	}

	public bool HasEnemyScenario
	{
		get{ return ( EnemyScenario != null ); }
	}

	public bool HasTimedChests
	{
		get{ return ( TimedChests_BasicSize != null && TimedChests_BigSize != null ); }
	}

	public bool IsALevel
	{
		get{ return ! IsAHomeArea; }
	}

	public bool IsEventLevel
	{
		get{ return ( EventType != EventTypeID.NONE ); }
	}

	public bool IsEventLevel_Type1_ResourceCollection
	{
		get{ return ( EventType == EventTypeID.Type1_ResourceCollection ); }
	}

	public bool IsEventLevel_Type2_ScorePuzzle
	{
		get{ return ( EventType == EventTypeID.Type2_ScorePuzzle ); }
	}

	public bool HasFreeRewards
	{
		get{ return ( FreeRewardEgg != null ); }
	}

	public bool HasPickAndChooseRewards
	{
		// Pick-and-choose needs both the first chance reward and the basic reward egg.
		get{ return ( FreeReward_Chance1 != null && HasFreeRewards ); }
	}

	public bool HasTomeTip
	{
		get{ return ( TomeTipID != string.Empty ); }
	}

	public GameObject GetRandomEggReward()
	{
		MatchObjectDefinition def = GetRandomEggRewardDef();
		if( def != null )
			return def.Prefab;
		
		return null;
	}

	/// <summary>
	/// With both eggs set, Globals.CoinFlip chooses between them; with one set, that one is
	/// returned; with neither set, null, which GetRandomEggReward passes on as a null prefab.
	/// </summary>
	public MatchObjectDefinition GetRandomEggRewardDef()
	{
		if( FreeRewardEgg != null && RareRewardEgg != null )
		{
			if( Globals.CoinFlip() )
				return FreeRewardEgg;
			else
				return RareRewardEgg;
		}
		else if( FreeRewardEgg != null )
		{
			return FreeRewardEgg;
		}
		else if( RareRewardEgg != null )
		{
			return RareRewardEgg;
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Main, temp and backup names for the level stats file are all built from LevelID; the home
	/// stats names below follow the same pattern.
	/// </summary>
	public string SaveFileName
	{
		get{ return LevelID + "_stats.txt"; }
	}

	public string TempSaveFileName
	{
		get{ return LevelID + "_stats_TEMP.txt"; }
	}

	public string BackupSaveFileName
	{
		get{ return LevelID + "_stats_BACKUP.txt"; }
	}

	public string HomeStatsSaveFileName
	{
		get{ return LevelID + "_homeStats.txt"; }
	}

	public string TempHomeStatsSaveFileName
	{
		get{ return LevelID + "_homeStats_TEMP.txt"; }
	}

	public string BackupHomeStatsSaveFileName
	{
		get{ return LevelID + "_homeStats_BACKUP.txt"; }
	}

	/// <summary>
	/// Copies the saved fields into a new record; InitWithSaveFileData is its inverse, so a field
	/// added to one needs adding to the other.
	/// </summary>
	public SaveData_LevelStats GetSaveDataObject()
	{
		SaveData_LevelStats data = new SaveData_LevelStats();

		data.m_timesWon = TimesWon;
		data.m_timesLost = TimesLost;
		data.m_maxStarsAchieved = MaxStarsAchieved;
		data.m_highScore = HighScore;
		data.m_bestTime = BestTime;
		data.m_timesWonSinceLastReward = TimesWonSinceLastReward;
		data.m_numProgressRewardsCollected = NumProgressRewardsCollected;
		data.m_timesExitedWithoutEnd = TimesExitedWithoutEnd;

		return data;
	}
	
	/// <summary>
	/// SaveLoad picks whether the main file or its backup is read; if the chosen file does not
	/// exist, the stats are reset to defaults rather than left as they are.
	/// </summary>
	public void LoadSaveFileData()
	{
		string fileName = SaveFileName;
		string backup = BackupSaveFileName;
		string fileToUse = SaveLoad.GetFileNameToLoad( fileName, backup );
		bool usingBackup = SaveLoad.ShouldTryBackup( fileName, backup );

		if( !SaveLoad.Exists( fileToUse ) )
		{
			NoSaveFile_SetDefaults();
			return;
		}

		LoadSaveFileData_SubRead( fileToUse, backup, usingBackup );
	}

	/// <summary>
	/// Any exception while reading or applying the data is caught here. The stats are changed only
	/// after the whole record has been read.
	/// </summary>
	void LoadSaveFileData_SubRead( string file, string backup, bool fileIsBackup )
	{
		try
		{
			SaveData_LevelStats data = null;

			using( ES2Reader reader = GGSave.GetReader(file) )
			{
				data = new SaveData_LevelStats( reader );

				if( DEBUG.PrintSaveLoadMessages )
					Globals.LogUnityMessage("ES2: Loaded level-specific data from " + file );
			}

			InitWithSaveFileData( data );
		}
		catch
		{
			GuiManager.ErrorMessage("Problem when trying to read data from file: " + file );

			// One retry on the backup: the recursive call passes an empty backup and marks the
			// file as the backup, so a second failure falls to defaults instead of recursing
			// again. The backup is read before it replaces the corrupt main file.
			if( !fileIsBackup && SaveLoad.Exists( backup ) )
			{
				LoadSaveFileData_SubRead( backup, string.Empty, true );
				SaveLoad.ReplaceCorruptFileWithBackup( file, backup );
			}
			else
			{
				NoSaveFile_SetDefaults();
			}
		}
	}

	/// <summary>
	/// Only home areas have home stats. A missing or unreadable file leaves HomeStats unchanged,
	/// and unlike the level stats no defaults are applied.
	/// </summary>
	public void TryLoadHomeStats()
	{
		if( !IsAHomeArea )
			return;

		string fileName = HomeStatsSaveFileName;
		string backup = BackupHomeStatsSaveFileName;
		string fileToUse = SaveLoad.GetFileNameToLoad( fileName, backup );
		bool usingBackup = SaveLoad.ShouldTryBackup( fileName, backup );

		if( !SaveLoad.Exists( fileToUse ) )
			return;

		TryLoadHomeStats_SubRead( fileToUse, backup, usingBackup );
	}
	
	void TryLoadHomeStats_SubRead( string file, string backup, bool fileIsBackup )
	{
		try
		{
			using( ES2Reader reader = GGSave.GetReader(file) )
			{
				HomeStats = new SaveData_HomeStats( reader );
				
				if( DEBUG.PrintSaveLoadMessages )
					Globals.LogUnityMessage("ES2: Loaded home stats from " + file );
			}
		}
		catch
		{
			GuiManager.ErrorMessage("Problem when trying to read data from file: " + file );

			if( !fileIsBackup && SaveLoad.Exists( backup ) )
			{
				TryLoadHomeStats_SubRead( backup, string.Empty, true );
				SaveLoad.ReplaceCorruptFileWithBackup( file, backup );
			}
		}
	}
	
	void InitWithSaveFileData( SaveData_LevelStats data )
	{
		TimesWon = data.m_timesWon;
		TimesLost = data.m_timesLost;
		MaxStarsAchieved = data.m_maxStarsAchieved;
		HighScore = data.m_highScore;
		BestTime = data.m_bestTime;
		TimesWonSinceLastReward = data.m_timesWonSinceLastReward;
		NumProgressRewardsCollected = data.m_numProgressRewardsCollected;
		TimesExitedWithoutEnd = data.m_timesExitedWithoutEnd;
	}

	/// <summary>
	/// Stats take whatever a fresh SaveData_LevelStats holds, then BestTime is derived from the
	/// Good target. Home areas never get time targets in the constructor, so their default BestTime
	/// comes out as 0.
	/// </summary>
	void NoSaveFile_SetDefaults()
	{
		InitWithSaveFileData( new SaveData_LevelStats() );
		BestTime = k_goodTimeMultForDefaultBestTime * TimeTarget_Good;
	}

	public bool HasProgressRewards
	{
		get{ return( IsALevel && LevelProgressReward1 != string.Empty ); }
	}

	/// <summary>
	/// Tier 1 uses the level's own reward name and tiers 2 and 3 use the shared names; levels
	/// without progress rewards, including every home area, get an empty name.
	/// </summary>
	public string GetProgressRewardPrefabName()
	{
		if( !HasProgressRewards )
			return string.Empty;
		
		int rewardNumber = GetCurrentProgressRewardNumber();
		if( rewardNumber == 3 )
			return k_levelProgressReward3;
		else if( rewardNumber == 2 )
			return k_levelProgressReward2;
		
		return LevelProgressReward1;
	}
	
	public GameObject GetProgressRewardPrefab()
	{
		string name = GetProgressRewardPrefabName();
		if( name == string.Empty )
			return null;
		
		return PrefabDB.GetPrefab( name );
	}
	
	/// <summary>
	/// Cycles 1, 2, 3, 1 and so on as rewards are collected: 0 collected gives 1, 2 gives 3, 3
	/// gives 1 again.
	/// </summary>
	public int GetCurrentProgressRewardNumber()
	{
		return (NumProgressRewardsCollected % 3) + 1;
	}

	public int GetProgressToProgressReward()
	{
		return TimesWonSinceLastReward;
	}

	/// <summary>
	/// Without progress rewards the divisor is int.MaxValue, so the result is close to 0.
	/// </summary>
	public float GetProgressPercentToProgressReward()
	{
		return (float) TimesWonSinceLastReward / GetTotalWinsNeededForThisProgressReward();
	}

	public int GetWinsNeededForNextReward()
	{
		return GetTotalWinsNeededForThisProgressReward() - TimesWonSinceLastReward;
	}

	/// <summary>
	/// e.g. with 4 rewards collected: tier (4 % 3) + 1 = 2, one full cycle done, so 5 + 1 * 2 = 7
	/// wins. Levels without progress rewards return int.MaxValue so the goal is never reached.
	/// </summary>
	public int GetTotalWinsNeededForThisProgressReward()
	{
		if( !HasProgressRewards )
			return int.MaxValue;
		
		int rewardNumber = GetCurrentProgressRewardNumber();
		int numCycles = NumProgressRewardsCollected / 3;
		int extraReqdForThisCycle = numCycles * k_winRequirementIncrement;
		
		if( rewardNumber == 1 )
			return k_baseWinsToReward1 + extraReqdForThisCycle;
		else if( rewardNumber == 2 )
			return k_baseWinsToReward2 + extraReqdForThisCycle;
		// always three, the third reward is repeated.
		return k_baseWinsToReward3 + extraReqdForThisCycle;
	}

	/// <summary>
	/// The map is created on first use. A goal whose LocalID is already present is reported and not
	/// added, so the first goal with that ID stays mapped.
	/// </summary>
	public void TryVerifyUniqueLocalID_AndAddToGoalIDMap( Goal goal )
	{
		if( AllGoalsIDMap == null )
		{
			AllGoalsIDMap = new UberDictionary<string, Goal>( "ChainGoalIDMap", "LevelData.cs" );
		}
		
		if( AllGoalsIDMap.ContainsKey( goal.LocalID ) )
		{
			GuiManager.ErrorMessage("HUMAN ERROR: 2+ goals in level " + LevelID + " have the same local ID of " + goal.LocalID);
			return;
		}

		AllGoalsIDMap.Add( goal.LocalID, goal );
	}

	/// <summary>
	/// Goals without a chain, and goals offered to non-home levels, are reported and dropped. The
	/// order of calls fixes each chain's order, which PutNextChainGoalIntoStarSlot relies on.
	/// </summary>
	public void AddChainGoal( Goal goal )
	{
		if( goal.ChainID == GoalChainID.NONE )
		{
			GuiManager.ErrorMessage("Trying to add a Chain Goal, but the goal does not have a chain set: " + goal.ToString() );
			return;
		}

		if( IsAHomeArea == false )
		{
			GuiManager.ErrorMessage("Trying to add a Chain Goal to a non-home level: " + goal.ToString() );
			return;
		}

		if( ChainGoals == null )
		{
			ChainGoals = new UberDictionary<GoalChainID, List<Goal>>("ChainGoals", "LevelData.cs");
		}
		
		if( !ChainGoals.ContainsKey( goal.ChainID ) )
		{
			ChainGoals.Add( goal.ChainID, new List<Goal>() );
		}
		
		ChainGoals[ goal.ChainID ].Add( goal );
		// 1-based position of the goal within its chain, e.g. the third goal added to chain B gets
		// 3.
		goal.ChainQuestNumber = ChainGoals[ goal.ChainID ].Count;
	}

	/// <summary>
	/// Gives the same count as GoalsCompleteTotal.
	/// </summary>
	public int GetNumStarGoalsComplete()
	{
		if( IsAHomeArea )
		{
			return GoalsCompleteInChainA + GoalsCompleteInChainB + GoalsCompleteInChainC;
		}
		else
		{
			return GoalsCompleteInCurrentStarSet;
		}
	}

	int CountCompleteGoalsInList( List<Goal> goalList )
	{
		int count = 0;

		if( goalList == null )
			return 0;

		foreach( Goal q in goalList )
		{
			if( q.Complete )
				++count;
		}

		return count;
	}

	/// <summary>
	/// Call after each end-of-game result: the active set is rebuilt from scratch with at most one
	/// goal per chain, so a home area has up to three star goals, and a fully complete chain adds
	/// none.
	/// </summary>
	public void TryUpdateActiveGoalSetIfChainsExist()
	{
		if( !IsAHomeArea )
			return;
		
		// Re-load the active star goals.
		ActiveStarGoals.Clear();

		if( HasGoalChainA )
		{
			PutNextChainGoalIntoStarSlot( GoalChainA );
		}

		if( HasGoalChainB )
		{
			PutNextChainGoalIntoStarSlot( GoalChainB );
		}
		
		if( HasGoalChainC )
		{
			PutNextChainGoalIntoStarSlot( GoalChainC );
		}
	}

	/// <summary>
	/// Adds the first incomplete goal in chain order; e.g. for a chain [done, done, open, open] the
	/// third goal becomes active.
	/// </summary>
	void PutNextChainGoalIntoStarSlot( List<Goal> orderedChainGoals )
	{
		foreach( Goal q in orderedChainGoals )
		{
			if( q.Complete )
				continue;

			ActiveStarGoals.Add( q );

			return;
		}
	}
	#endregion


	#region Construction

	/// <summary>
	/// Builds the level from one sheet row. Columns read without a HasValue check are treated as
	/// required, and the guarded ones are optional. Reward names are looked up in
	/// MatchObjectDefinition.Definitions and EnemyScenarioDefinition.Scenarios as they are read.
	/// </summary>
	public LevelData( ExcelRow row )
	{
		LevelID = (string)row[ "Level ID" ];
		MapVersion = (int)row[ "Ver" ];

		if( row[ "Chain #" ].HasValue )
		{
			LevelChainNumber = (string) row[ "Chain #" ];
		}

		LevelCompletion_PrefabName = (string)row[ "Level Completion: Prefab Needed" ];
		LevelCompletion_PrefabAmount = (int)row[ "Level Completion: Prefab Count" ];
		MusicTrackIndex = (int)row[ "Music" ];
		
		m_locKey_levelBanner = (string)row[ "Key - Banner" ];
		m_locKey_nameOnMapOverride = (string) row[ "Key - Map Name Override" ];

		IsAHomeArea = (bool)row[ "Is a Home Area" ];
		IsChallenge = (bool) row[ "Challenge?" ];
		IsSecret = (bool) row[ "Secret?" ];
		IsTest = (bool) row[ "Test?" ];

		Saves = ! ((bool) row[ "Don't Save?" ]);
		StartsVisible = (bool) row["Starts Visible"];

		LevelLootPrefix = (string) row[ "Level Loot Prefix" ];

		// The row's energy cost is passed through ChaliceTestManager, which returns the value
		// used.
		EnergyCost = ChaliceTestManager.GetChaliceCostForLevel( LevelID, (int) row[ "Energy Cost" ] );

		TomeTipID = (string)row[ "Tome Tip" ];
		ShowArrowOnTomeTip = (bool) row[ "Show Arrow on Tome Tip" ];
		LevelStartTipID = (string)row[ "Level Start Tip" ];
		
		if( row[ "Event Type" ].HasValue )
		{
			int eventType = (int) row[ "Event Type" ];
			EventType = (EventTypeID) eventType;
		}

		// The error message below uses LevelBanner, which depends on the banner key and chain
		// number read above, so those reads must stay earlier.
		LevelCompleteSoundIndex = (int) row[ "Level Complete Sound Index" ];
		if( LevelCompleteSoundIndex < 1 || LevelCompleteSoundIndex > 5 )
		{
			if( IsALevel )
			{
				GuiManager.ErrorMessage("Unsupported Level Complete Music Index: " + LevelCompleteSoundIndex + ", in level titled: " + LevelBanner );
			}
			LevelCompleteSoundIndex = 1;
		}		

		if( row[ "Goal Reward Prefab" ].HasValue )
		{
			GoalRewardPrefab = PrefabDB.GetPrefab( (string) row[ "Goal Reward Prefab" ] );
		}

		if( row[ "Shop Tags" ].HasValue )
		{
			string[] tags = (string[]) row["Shop Tags"];
			if( tags != null )
			{
				ShopTags = new List<string>();
				ShopTags.AddRange( tags );
			}
		}

		if( IsChallenge )
		{
			m_challengeReward = MatchObjectDefinition.Definitions[ (string) row["Challenge Reward"] ];
			ChallengeRewardDupeCostGems = (int) row["Reward Dupe Cost Gems"];
		}

		if( row[ "Challenge Secs Inc" ].HasValue )
		{
			ChallengeTimeLimitSecondsPurchase = (float) row["Challenge Secs Inc"];
		}

		// Home areas skip the time and score targets, so these keep their zero defaults.
		if( !IsAHomeArea )
		{
			TimeTarget_Good = Timer.GetSeconds( 0, (float)row[ "Good Mins" ], (float) row[ "Good Secs" ] );
			TimeTarget_Great = Timer.GetSeconds( 0, (float)row[ "Great Mins" ], (float) row[ "Great Secs" ] );
			TimeTarget_Epic = Timer.GetSeconds( 0, (float)row[ "Epic Mins" ], (float) row[ "Epic Secs" ] );
			
			ScoreTarget_Good = (int) row[ "Good Score" ];
			ScoreTarget_Great = (int) row[ "Great Score" ];
			ScoreTarget_Epic = (int) row[ "Epic Score" ];
		}
		
		// Camera start values are used only when X, Y and the 16x9 zoom are all present; the 4x3
		// zoom is then read as well.
		if( row[ "Start X" ].HasValue && row[ "Start Y" ].HasValue && row[ "Zoom 16x9" ].HasValue )
		{
			StartCameraVars = new Vector3( (float) row[ "Start X" ], (float) row[ "Start Y" ], (float) row[ "Zoom 16x9" ] );
			StartZoom4x3Override = (float) row[ "Zoom 4x3" ];
			HasStartCameraVars = true;
		}

		if( row[ "Enemy Scenario ID" ].HasValue )
		{
			string scenarioID = (string) row[ "Enemy Scenario ID" ];
			EnemyScenario = EnemyScenarioDefinition.Scenarios[ scenarioID ];
		}

		if( row["Wind Loot"].HasValue )
		{
			WindLootData = new WindLoot( row );
		}

		// e.g. prefix "Forest_" gives "Forest_T1" to "Forest_T3" and "Forest_T1_Big" to
		// "Forest_T3_Big"; both arrays are set together, which HasTimedChests relies on.
		if( row["Timed Chest Prefix"].HasValue )
		{
			string prefix = (string) row["Timed Chest Prefix"];
			
			TimedChests_BasicSize = new string[]{
				prefix+"T1",
				prefix+"T2",
				prefix+"T3"};
			
			TimedChests_BigSize = new string[]{
				prefix+"T1_Big",
				prefix+"T2_Big",
				prefix+"T3_Big"};
		}
		
		if( row[ "Basic Reward Egg" ].HasValue )
		{
			FreeRewardEgg = MatchObjectDefinition.Definitions[ (string) row[ "Basic Reward Egg" ] ];
		}
		
		if( row[ "Rare Reward Egg" ].HasValue )
		{
			RareRewardEgg = MatchObjectDefinition.Definitions[ (string) row[ "Rare Reward Egg" ] ];
		}
		
		if( row[ "Free Coin 1" ].HasValue )
		{
			FreeCoin1 = MatchObjectDefinition.Definitions[ (string) row[ "Free Coin 1" ] ];
		}
		
		if( row[ "Free Coin Count Range" ].HasValue )
		{
			FreeCoin_CountRange = (RangeI) row[ "Free Coin Count Range" ];
		}

		if( row[ "Free Reward Chance 1" ].HasValue )
		{
			FreeReward_Chance1 = MatchObjectDefinition.Definitions[ (string) row[ "Free Reward Chance 1" ] ];
		}
		
		if( row[ "Free Reward Chance 2" ].HasValue )
		{
			FreeReward_Chance2 = MatchObjectDefinition.Definitions[ (string) row[ "Free Reward Chance 2" ] ];
		}
		
		if( row[ "Premium Loot" ].HasValue )
		{
			PremiumReward = MatchObjectDefinition.Definitions[ (string) row[ "Premium Loot" ] ];
			PremiumRewardChance = (float) row[ "Premium Loot Chance" ];
		}
		
		if( row["Disable Creation Loot?"].HasValue )
		{
			CreationLootDisabled = (bool) row["Disable Creation Loot?"];
		}
		
		if( row[ "Elite Reward: Egg Nest" ].HasValue )
		{
			EliteReward_Nest = MatchObjectDefinition.Definitions[ (string) row[ "Elite Reward: Egg Nest" ] ];
		}

		if( row[ "Exalted Reward: Egg Nest" ].HasValue )
		{
			ExaltedReward_Nest = MatchObjectDefinition.Definitions[ (string) row[ "Exalted Reward: Egg Nest" ] ];
		}
		
		MaxFreeLoot = (int) row[ "Max Free Loot" ];

		// Cross-checking!
		if( HasFreeRewards )
		{
			// This is only reported; the level is still built with the missing nest rewards left
			// null.
			if( EliteReward_Nest == null || ExaltedReward_Nest == null )
			{
				GuiManager.ErrorMessage( "Level " + LevelID + " Has rewards, but not all the Elite / Exalted Egg Nest Rewards are set." );
			}
		}

		LevelProgressReward1 = (string) row[ "Progress Reward 1" ];

		// Saves load last because they need LevelID, IsAHomeArea and TimeTarget_Good, all set
		// above.
		LoadSaveFileData();
		TryLoadHomeStats();
	}
	#endregion
}
