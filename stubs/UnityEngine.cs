// STAND-IN for the Unity engine, not the engine: only the members this project's code calls,
// so that the level data builds and runs outside Unity. Resources are files in the Resources
// folder beside the running assembly, and sound output is a line on standard output.
using System;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// The sound device's stand-in: a one-shot prints the clip's name and volume.
	/// </summary>
	public class AudioSource
	{
		public void PlayOneShot( AudioClip clip, float volumeScale )
		{
			Console.WriteLine( "Playing sound " + clip.name + " at volume " + volumeScale );
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;

		public static void Log( object message )
		{
			Console.WriteLine( message );
		}

		public static void LogError( object message )
		{
			Console.Error.WriteLine( message );
		}
	}

	public static class Application
	{
		/// <summary>
		/// The save folder.
		/// </summary>
		public static string persistentDataPath = string.Empty;
	}

	public static class Resources
	{
		/// <summary>
		/// Finds Resources/path.* beside the running assembly; null when there is none. A TextAsset
		/// holds the file's text; any other asset is a blank placeholder named after the path.
		/// </summary>
		public static T Load<T>( string path ) where T : Object, new()
		{
			string folder = Path.Combine( AppContext.BaseDirectory, "Resources", Path.GetDirectoryName( path ) );
			string[] files = Directory.Exists( folder ) ? Directory.GetFiles( folder, Path.GetFileName( path ) + ".*" ) : new string[ 0 ];
			if( files.Length == 0 )
				return null;

			T asset = new T();
			asset.name = Path.GetFileName( path );

			TextAsset textAsset = asset as TextAsset;
			if( textAsset != null )
				textAsset.text = File.ReadAllText( files[ 0 ] );

			return asset;
		}
	}
}
