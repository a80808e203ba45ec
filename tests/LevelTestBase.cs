using System;
using System.IO;
using UnityEngine;
using BrataRen.MergeDragons;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test starts from the shipped sheets, an empty save folder and no level being played.
/// What GuiManager reports is kept in Errors.
/// </summary>
public abstract class LevelTestBase
{
	protected StringWriter Errors = new StringWriter();

	protected LevelTestBase()
	{
		Application.persistentDataPath = Path.Combine( Path.GetTempPath(), "LevelDataTests" );
		if( Directory.Exists( Application.persistentDataPath ) )
			Directory.Delete( Application.persistentDataPath, true );
		Directory.CreateDirectory( Application.persistentDataPath );
		Debug.isDebugBuild = true;
		Game.Instance.CurrentLevel = null;
		MatchObjectDefinition.LoadDefinitions();
		EnemyScenarioDefinition.LoadScenarios();
		LevelDataManager.ReloadFromSave();
		Console.SetError( Errors );
	}

	protected static LevelData Level( string levelID )
	{
		return LevelDataManager.LevelData[ levelID ];
	}

	/// <summary>
	/// A level made by the constructor from a one-row sheet of the given columns and values.
	/// </summary>
	protected static LevelData TestLevel( string columns, string values )
	{
		string folder = Path.Combine( AppContext.BaseDirectory, "Resources", "_Data_Test" );
		Directory.CreateDirectory( folder );
		File.WriteAllText( Path.Combine( folder, "Levels.txt" ), columns + "\n" + values + "\n" );

		return new LevelData( new ExcelTextDatabase( "_Data_Test", "Levels" ).Rows[ 0 ] );
	}

	protected static void WriteSave( string file, string text )
	{
		File.WriteAllText( Path.Combine( Application.persistentDataPath, file ), text );
	}
}
