namespace BrataRen.MergeDragons
{
	/// <summary>
	/// The number in the Levels sheet's "Event Type" column. NONE is a normal level.
	/// </summary>
	public enum EventTypeID
	{
		NONE = 0,
		Type1_ResourceCollection = 1,
		Type2_ScorePuzzle = 2,
	}
}
