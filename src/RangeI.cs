namespace BrataRen.MergeDragons
{
	/// <summary>
	/// A range of whole numbers, min to max.
	/// </summary>
	public struct RangeI
	{
		public int Min;
		public int Max;

		public RangeI( int min, int max )
		{
			Min = min;
			Max = max;
		}
	}
}
