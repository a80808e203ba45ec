/*
 * Reports an error by passing the message to Debug.LogError.
 */
using UnityEngine;

namespace BrataRen.MergeDragons.Gui
{
	public static class GuiManager
	{
		public static void ErrorMessage( string message )
		{
			Debug.LogError( message );
		}
	}
}
