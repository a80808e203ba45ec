/*
 * Checks LevelData on the levels loaded from the shipped sheets and on one-row test sheets. It
 * covers the map dead level, the indexed level-complete clip, localized banner and map names, goal
 * chains and their error reports, random egg rewards and the cycle of progress rewards. Each test
 * starts from LevelTestBase's fresh state, and many end by checking that nothing reached Errors.
 */
using System;
using System.IO;
using UnityEngine;
using BrataRen.MergeDragons;
using Xunit;

public class LevelTests : LevelTestBase
{
	[Fact]
	public void MapLocationDeadLevel_FollowsTheStarsAndTheWin()
	{
		LevelData level = Level( "Level_Grasslands_1" );
		// 4 is the highest entry of Component_FilledWithDeath.LowToHighDeadLevels.
		Assert.Equal( 4, level.GetMapLocationDeadLevel() ); // no stars possible, never won

		// A win with no star goals gives a dead level of 0.
		level.TimesWon = 1;
		Assert.Equal( 0, level.GetMapLocationDeadLevel() );

		// Three possible stars, with two achieved, give a dead level of 1.
		level.ActiveStarGoals.AddRange( new[]{ new Goal(), new Goal(), new Goal() } );
		level.MaxStarsAchieved = 2;
		Assert.Equal( 1, level.GetMapLocationDeadLevel() );
	}

	[Fact]
	public void PlayLevelCompleteSound_PlaysTheIndexedClip()
	{
		// The AudioSource prints each one-shot to standard output, so capturing that output shows
		// which clip played and at what volume.
		StringWriter output = new StringWriter();
		Console.SetOut( output );

		Level( "Level_Grasslands_2" ).PlayLevelCompleteSound();
		// The sheet's index selects clip 2; an index of 7 plays clip 5, the last of the five.
		Level( "Level_Grasslands_2" ).LevelCompleteSoundIndex = 7;
		Level( "Level_Grasslands_2" ).PlayLevelCompleteSound();

		Assert.Equal( "Playing sound SFX_LevelComplete_2 at volume 1\nPlaying sound SFX_LevelComplete_5 at volume 1\n", output.ToString() );
	}

	[Fact]
	public void BannerAndNameOnMap_AreLocalizedWithTheChainNumber()
	{
		Assert.Equal( "Grasslands 1", Level( "Level_Grasslands_1" ).NameOnMap );
		// One level's banner and map name can read different terms, as Level_Grasslands_3 shows;
		// the home area's name has no number.
		Assert.Equal( "Grasslands 3", Level( "Level_Grasslands_3" ).LevelBanner );
		Assert.Equal( "Grasslands Gate 3", Level( "Level_Grasslands_3" ).NameOnMap );
		Assert.Equal( "Egg Park", Level( "Home_EggPark" ).NameOnMap );
		Assert.Equal( string.Empty, Errors.ToString() );
	}

	[Fact]
	public void Banner_WithNoChainNumber_IsReportedOnlyInADebugBuild()
	{
		// The sheet has no Level Chain Number column, and ExcelRow reads a missing column as
		// empty, so the banner keeps its {#}.
		LevelData level = TestLevel( "Level ID\tKey - Banner\tLevel Complete Sound Index", "Level_Test\tBanner_Grasslands\t1" );

		// The text is the same either way; only a debug build writes the report, which reaches
		// Errors through Console.Error.
		Debug.isDebugBuild = false;
		Assert.Equal( "Grasslands {#}", level.LevelBanner );
		Assert.Equal( string.Empty, Errors.ToString() );

		Debug.isDebugBuild = true;
		Assert.Equal( "Grasslands {#}", level.LevelBanner );
		Assert.Contains( "has no Level Chain Number set", Errors.ToString() );
	}

	[Fact]
	public void GoalChains_SetTheStarGoals()
	{
		LevelData home = Level( "Home_EggPark" );
		Goal a1 = new Goal{ LocalID = "a1", ChainID = GoalChainID.A };
		Goal a2 = new Goal{ LocalID = "a2", ChainID = GoalChainID.A };
		Goal b1 = new Goal{ LocalID = "b1", ChainID = GoalChainID.B };
		foreach( Goal goal in new[]{ a1, a2, b1 } )
		{
			// Quest numbers count up from 1 within each chain, in the order the goals are added.
			home.AddChainGoal( goal );
			home.TryVerifyUniqueLocalID_AndAddToGoalIDMap( goal );
		}

		a1.Complete = true;
		// Once a1 is complete, the active set holds the next open goal of each chain: a2 and b1.
		home.TryUpdateActiveGoalSetIfChainsExist();
		home.AllStarGoals.Add( new Goal() );

		Assert.Equal( new[]{ 1, 2, 1 }, new[]{ a1.ChainQuestNumber, a2.ChainQuestNumber, b1.ChainQuestNumber } );
		Assert.Equal( new[]{ a2, b1 }, home.ActiveStarGoals );
		// MaxStars is read after the extra goal is added and matches AllStarGoals' count of 3;
		// GoalsCompleteTotal counts only a1.
		Assert.Equal( 3, home.MaxStars );
		Assert.Equal( 3, home.AllStarGoals.Count );
		Assert.Equal( 1, home.GoalsCompleteTotal );
		Assert.Equal( string.Empty, Errors.ToString() );
	}

	[Fact]
	public void GoalChains_ReportBadGoals()
	{
		LevelData home = Level( "Home_EggPark" );
		Goal first = new Goal{ LocalID = "same", ChainID = GoalChainID.A };
		home.TryVerifyUniqueLocalID_AndAddToGoalIDMap( first );
		// A repeated local ID is reported, and the map keeps the first goal.
		home.TryVerifyUniqueLocalID_AndAddToGoalIDMap( new Goal{ LocalID = "same" } );
		// A goal with no chain, or a chain goal given to a non-home level, is reported and leaves
		// ChainGoals null.
		home.AddChainGoal( new Goal{ LocalID = "none" } );
		Level( "Level_Grasslands_1" ).AddChainGoal( first );

		Assert.Same( first, home.AllGoalsIDMap[ "same" ] );
		Assert.Null( home.ChainGoals );
		Assert.Null( Level( "Level_Grasslands_1" ).ChainGoals );
		string errors = Errors.ToString();
		Assert.Contains( "have the same local ID of same", errors );
		Assert.Contains( "does not have a chain set", errors );
		Assert.Contains( "to a non-home level", errors );
	}

	[Fact]
	public void RandomEggReward_PicksFromTheEggsSet()
	{
		// Grasslands_3's eggs set holds only Egg_Grass, so that pick is certain; Grasslands_1 may
		// give either of two eggs, and Grasslands_2 gives none.
		Assert.Same( MatchObjectDefinition.Definitions[ "Egg_Grass" ], Level( "Level_Grasslands_3" ).GetRandomEggRewardDef() );
		Assert.Equal( "Egg_Grass", Level( "Level_Grasslands_3" ).GetRandomEggReward().name );
		Assert.Contains( Level( "Level_Grasslands_1" ).GetRandomEggRewardDef(), new[]{ MatchObjectDefinition.Definitions[ "Egg_Grass" ], MatchObjectDefinition.Definitions[ "Egg_Rare" ] } );
		Assert.Null( Level( "Level_Grasslands_2" ).GetRandomEggReward() );
	}

	[Fact]
	public void ProgressRewards_CycleAndNeedMoreWinsEachCycle()
	{
		LevelData level = Level( "Level_Grasslands_1" );
		// One win since the last reward plus two still needed makes three wins for the first
		// reward, so progress is 1/3.
		level.TimesWonSinceLastReward = 1;

		Assert.Equal( 2, level.GetWinsNeededForNextReward() );
		Assert.Equal( 1f / 3f, level.GetProgressPercentToProgressReward() );
		Assert.Equal( "ProgressReward_Pouch", level.GetProgressRewardPrefab().name );

		// Three collected rewards wrap the reward number back to 1, but this second pass needs
		// k_winRequirementIncrement more wins.
		level.NumProgressRewardsCollected = 3;
		Assert.Equal( 1, level.GetCurrentProgressRewardNumber() );
		Assert.Equal( LevelData.k_baseWinsToReward1 + LevelData.k_winRequirementIncrement, level.GetTotalWinsNeededForThisProgressReward() );

		// Four and five collected give the second and third rewards, the chest and the vault.
		level.NumProgressRewardsCollected = 4;
		Assert.Equal( "ProgressReward_Chest", level.GetProgressRewardPrefab().name );
		level.NumProgressRewardsCollected = 5;
		Assert.Equal( "ProgressReward_Vault", level.GetProgressRewardPrefab().name );

		// A home area has no progress reward: a null prefab and int.MaxValue wins.
		Assert.Null( Level( "Home_EggPark" ).GetProgressRewardPrefab() );
		Assert.Equal( int.MaxValue, Level( "Home_EggPark" ).GetTotalWinsNeededForThisProgressReward() );
		Assert.Equal( string.Empty, Errors.ToString() );
	}
}
