namespace BrataRen.MergeDragons
{
	/// <summary>
	/// The loot a level's wind can carry: the names its "Wind Loot" cell lists.
	/// </summary>
	public class WindLoot
	{
		public string[] Loot;

		public WindLoot( ExcelRow row )
		{
			Loot = (string[]) row[ "Wind Loot" ];
		}
	}
}
