using System.Collections.Generic;

namespace BrataRen.MergeDragons
{
	public class Component_FilledWithDeath
	{
		/// <summary>
		/// The map's dead levels, low to high; a higher level is more withered.
		/// </summary>
		public static List<int> LowToHighDeadLevels = new List<int>{ 1, 2, 3, 4 };
	}
}
