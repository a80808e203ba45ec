/*
 * Turns hours, minutes and seconds into seconds; for example, 1, 2 and 3 give 3723.
 */
namespace BrataRen.MergeDragons
{
	public static class Timer
	{
		public static float GetSeconds( float hours, float mins, float secs )
		{
			return hours * 3600f + mins * 60f + secs;
		}
	}
}
