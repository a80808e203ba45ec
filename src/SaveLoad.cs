using System.IO;
using UnityEngine;

namespace BrataRen.MergeDragons
{
	/// <summary>
	/// Save file names are files in Application.persistentDataPath.
	/// </summary>
	public static class SaveLoad
	{
		internal static string FullPath( string file )
		{
			return Path.Combine( Application.persistentDataPath, file );
		}

		public static bool Exists( string file )
		{
			return File.Exists( FullPath( file ) );
		}

		/// <summary>
		/// True when the main file is missing and the backup exists.
		/// </summary>
		public static bool ShouldTryBackup( string file, string backup )
		{
			return !Exists( file ) && Exists( backup );
		}

		public static string GetFileNameToLoad( string file, string backup )
		{
			return ShouldTryBackup( file, backup ) ? backup : file;
		}

		public static void ReplaceCorruptFileWithBackup( string file, string backup )
		{
			File.Copy( FullPath( backup ), FullPath( file ), true );
		}
	}
}
