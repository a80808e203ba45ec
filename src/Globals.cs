/*
 * Static helpers that log a message through Debug.Log and flip a coin with one shared
 * System.Random.
 */
using UnityEngine;

namespace BrataRen.MergeDragons
{
	public static class Globals
	{
		static System.Random s_random = new System.Random();

		public static void LogUnityMessage( string message )
		{
			Debug.Log( message );
		}

		/// <summary>
		/// True half the time.
		/// </summary>
		public static bool CoinFlip()
		{
			return s_random.Next( 2 ) == 0;
		}
	}
}
