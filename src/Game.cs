namespace BrataRen.MergeDragons
{
	public class Game
	{
		public static readonly Game Instance = new Game();

		/// <summary>
		/// The level or home area being played; null on the map.
		/// </summary>
		public LevelData CurrentLevel;

		public static bool InLevelOrHome
		{
			get{ return Instance.CurrentLevel != null; }
		}
	}
}
