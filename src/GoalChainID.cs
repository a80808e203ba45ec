/*
 * The chain a Goal belongs to; NONE, the default, means none.
 */
namespace BrataRen.MergeDragons
{
	public enum GoalChainID
	{
		NONE,
		A,
		B,
		C,
	}
}
