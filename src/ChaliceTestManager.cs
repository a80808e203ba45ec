using System.Collections.Generic;

namespace BrataRen.MergeDragons
{
	/// <summary>
	/// The chalice test: the energy costs it sets for some levels in place of the sheet's.
	/// </summary>
	public static class ChaliceTestManager
	{
		static readonly Dictionary<string, int> k_costByLevelID = new Dictionary<string, int>
		{
			{ "Level_Grasslands_2", 3 },
		};

		public static int GetChaliceCostForLevel( string levelID, int sheetCost )
		{
			int cost;
			return k_costByLevelID.TryGetValue( levelID, out cost ) ? cost : sheetCost;
		}
	}
}
