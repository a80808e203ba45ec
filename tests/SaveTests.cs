/*
 * Checks how a level's save file and its backup are read: every stat tag, the fall-back to the
 * backup when the main file is missing or corrupt, the defaults when nothing usable exists, and
 * home stats. It also checks how ReloadFromSave and SaveFileJustUpdated refresh the star totals.
 * Each test writes tag=value files into the empty save folder that LevelTestBase makes.
 */
using System.IO;
using UnityEngine;
using BrataRen.MergeDragons;
using Xunit;

public class SaveTests : LevelTestBase
{
	/// <summary>
	/// All eight tags SaveData_LevelStats reads, one per line; ES2Reader parses with the invariant
	/// culture, so 95.5 takes a dot.
	/// </summary>
	const string k_stats = "timesWon=2\ntimesLost=3\nmaxStarsAchieved=1\nhighScore=250\nbestTime=95.5\ntimesWonSinceLastReward=4\nnumProgressRewardsCollected=5\ntimesExitedWithoutEnd=6\n";

	[Fact]
	public void LoadSaveFileData_ReadsEveryStat_AndTheSaveObjectHoldsThem()
	{
		LevelData level = Level( "Level_Grasslands_1" );
		WriteSave( level.SaveFileName, k_stats );

		level.LoadSaveFileData();
		SaveData_LevelStats data = level.GetSaveDataObject();

		// The save file name is the level ID followed by _stats.txt.
		Assert.Equal( "Level_Grasslands_1_stats.txt", level.SaveFileName );
		Assert.Equal( new object[]{ 2, 3, 1, 250, 95.5f, 4, 5, 6 }, new object[]{ data.m_timesWon, data.m_timesLost, data.m_maxStarsAchieved, data.m_highScore,
			data.m_bestTime, data.m_timesWonSinceLastReward, data.m_numProgressRewardsCollected, data.m_timesExitedWithoutEnd } );
	}

	[Fact]
	public void LoadSaveFileData_TakesTheBackup_WhenTheMainFileIsMissing()
	{
		LevelData level = Level( "Level_Grasslands_1" );
		WriteSave( level.BackupSaveFileName, k_stats );

		// With only the backup present, the stats come from it and no main file is created.
		level.LoadSaveFileData();

		Assert.Equal( 2, level.TimesWon );
		Assert.False( SaveLoad.Exists( level.SaveFileName ) );
	}

	[Fact]
	public void LoadSaveFileData_ReadsTheBackup_ThenReplacesACorruptMainFile()
	{
		LevelData level = Level( "Level_Grasslands_1" );
		// "lots" makes Convert.ChangeType throw, so the main file counts as corrupt; the level
		// then reads the backup, copies it over the main file and reports the main file's name.
		WriteSave( level.SaveFileName, "timesWon=lots\n" );
		WriteSave( level.BackupSaveFileName, k_stats );

		level.LoadSaveFileData();

		Assert.Equal( 2, level.TimesWon );
		Assert.Equal( k_stats, File.ReadAllText( Path.Combine( Application.persistentDataPath, level.SaveFileName ) ) );
		Assert.Contains( "Problem when trying to read data from file: Level_Grasslands_1_stats.txt", Errors.ToString() );
	}

	[Fact]
	public void NoSaveFile_SetsDefaults_WithBestTimeAMultipleOfTheGoodTime()
	{
		LevelData level = Level( "Level_Grasslands_1" );
		// With no save file, a level's best time is k_goodTimeMultForDefaultBestTime times its
		// 120-second good time; the home area gets 0.
		Assert.Equal( LevelData.k_goodTimeMultForDefaultBestTime * 120f, level.BestTime );
		Assert.Equal( 0f, Level( "Home_EggPark" ).BestTime );

		// A corrupt file with no backup sets the defaults too.
		WriteSave( level.SaveFileName, k_stats );
		level.LoadSaveFileData();
		// The first load sets TimesWon to 2, so reading 0 afterwards shows that the failed load
		// reset the stats instead of keeping them.
		WriteSave( level.SaveFileName, "timesWon=lots\n" );
		level.LoadSaveFileData();

		Assert.Equal( 0, level.TimesWon );
		Assert.Equal( LevelData.k_goodTimeMultForDefaultBestTime * 120f, level.BestTime );
	}

	[Fact]
	public void TryLoadHomeStats_ReadsOnlyAHomeArea_AndLeavesNullOnAFailedRead()
	{
		WriteSave( "Home_EggPark_homeStats.txt", "starsEarned=3\ndragonPower=40\n" );
		// A homeStats file for a non-home level is ignored.
		WriteSave( "Level_Grasslands_1_homeStats.txt", "starsEarned=3\ndragonPower=40\n" );
		LevelDataManager.ReloadFromSave();

		Assert.Equal( 40, Level( "Home_EggPark" ).HomeStats.m_dragonPower );
		Assert.Null( Level( "Level_Grasslands_1" ).HomeStats );

		// Without dragonPower the read throws, which leaves HomeStats null and names the file in
		// Errors.
		WriteSave( "Home_EggPark_homeStats.txt", "starsEarned=3\n" );
		LevelDataManager.ReloadFromSave();

		Assert.Null( Level( "Home_EggPark" ).HomeStats );
		Assert.Contains( "Home_EggPark_homeStats.txt", Errors.ToString() );
	}

	[Fact]
	public void ReloadFromSave_PicksUpAChangedFile_AndSaveFileJustUpdatedReTallies()
	{
		WriteSave( "Level_Grasslands_1_stats.txt", k_stats );
		LevelDataManager.ReloadFromSave();
		Assert.Equal( 1, LevelDataManager.TotalStarsEarned );

		WriteSave( "Level_Grasslands_1_stats.txt", k_stats.Replace( "maxStarsAchieved=1", "maxStarsAchieved=3" ) );
		// ReloadFromSave rereads the changed file and recounts the stars, 1 and then 3.
		LevelDataManager.ReloadFromSave();
		Assert.Equal( 3, Level( "Level_Grasslands_1" ).MaxStarsAchieved );
		Assert.Equal( 3, LevelDataManager.TotalStarsEarned );

		// A change made in memory counts only after SaveFileJustUpdated: 3 + 2 = 5.
		Level( "Level_Grasslands_2" ).MaxStarsAchieved = 2;
		LevelDataManager.SaveFileJustUpdated();
		Assert.Equal( 5, LevelDataManager.TotalStarsEarned );
	}
}
