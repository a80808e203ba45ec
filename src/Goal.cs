namespace BrataRen.MergeDragons
{
	/// <summary>
	/// A star goal of a level or home area; chain goals also carry their chain and place in it.
	/// </summary>
	public class Goal
	{
		public string LocalID;
		public GoalChainID ChainID;
		public int ChainQuestNumber;
		public bool Complete;
	}
}
