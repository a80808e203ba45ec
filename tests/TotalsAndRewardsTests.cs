/*
 * Checks LevelDataManager's totals and reward gates: stars earned and possible across levels and
 * home areas, levels won, dragon power in camps, when rewards unlock, and how many pick-and-choose
 * rewards the earned stars allow.
 */
using BrataRen.MergeDragons;
using Xunit;

public class TotalsAndRewardsTests : LevelTestBase
{
	[Fact]
	public void Totals_CountLevelsAndHomes()
	{
		WriteSave( "Level_Grasslands_1_stats.txt", "timesWon=2\ntimesLost=0\nmaxStarsAchieved=1\nhighScore=0\nbestTime=90\ntimesWonSinceLastReward=0\nnumProgressRewardsCollected=0\ntimesExitedWithoutEnd=0\n" );
		WriteSave( "Home_EggPark_homeStats.txt", "starsEarned=2\ndragonPower=40\n" );
		LevelDataManager.ReloadFromSave();
		Level( "Level_Grasslands_1" ).ActiveStarGoals.AddRange( new[]{ new Goal(), new Goal(), new Goal() } );
		Level( "Home_EggPark" ).AddChainGoal( new Goal{ LocalID = "a1", ChainID = GoalChainID.A } );
		Level( "Home_EggPark" ).AddChainGoal( new Goal{ LocalID = "b1", ChainID = GoalChainID.B } );
		LevelDataManager.SaveFileJustUpdated();

		// Stars earned are 1 from the level's save plus 2 from the home stats; stars possible are
		// the level's three star goals plus the home's two chain goals.
		Assert.Equal( 3, LevelDataManager.TotalStarsEarned );
		Assert.Equal( 5, LevelDataManager.TotalStarsPossible );
		// Only Grasslands_1 has a win.
		Assert.Equal( 1, LevelDataManager.GetNumLevelsWon() );
		Assert.Equal( 40, LevelDataManager.GetTotalDragonPowerInAllCamps() );
	}

	[Fact]
	public void UnlockedRewardsYet_OnceTheUnlockLevelIsWonOrBeingPlayed()
	{
		Assert.False( LevelDataManager.UnlockedRewardsYet() );

		// Playing a level unlocks rewards only when that level is the unlock level itself.
		Game.Instance.CurrentLevel = Level( "Level_Grasslands_1" );
		Assert.False( LevelDataManager.UnlockedRewardsYet() );
		Game.Instance.CurrentLevel = Level( LevelDataManager.LevelIDThatRewardsUnlockOn );
		Assert.True( LevelDataManager.UnlockedRewardsYet() );

		Game.Instance.CurrentLevel = null;
		Level( LevelDataManager.LevelIDThatRewardsUnlockOn ).TimesWon = 1;
		Assert.True( LevelDataManager.UnlockedRewardsYet() );

		// With the unlock level gone, the lookup is reported, named Level_Grasslands_3 in Errors,
		// and the answer is still true.
		LevelDataManager.LevelData.Remove( LevelDataManager.LevelIDThatRewardsUnlockOn );
		Assert.True( LevelDataManager.UnlockedRewardsYet() );
		Assert.Contains( "Could not find Level ID Level_Grasslands_3", Errors.ToString() );
	}

	[Fact]
	public void PickAndChooseRewardsAllowed_GrowWithTheStarsEarned()
	{
		Assert.Equal( LevelDataManager.k_minPickAndChooseRewardsAllowed, LevelDataManager.GetNumPickAndChooseRewardsAllowed() );

		// 24 level stars allow 3 rewards, and one home star more gives 4, so home stars count too;
		// 300 stars reach the cap of k_maxPickAndChooseRewardsAllowed.
		LevelDataManager.TotalLevelStarsEarned = 24;
		Assert.Equal( 3, LevelDataManager.GetNumPickAndChooseRewardsAllowed() );
		LevelDataManager.TotalHomeStarsEarned = 1;
		Assert.Equal( 4, LevelDataManager.GetNumPickAndChooseRewardsAllowed() );

		LevelDataManager.TotalLevelStarsEarned = 300;
		Assert.Equal( LevelDataManager.k_maxPickAndChooseRewardsAllowed, LevelDataManager.GetNumPickAndChooseRewardsAllowed() );
	}
}
