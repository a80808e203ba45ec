/*
 * Holds one static flag for save and load messages; it starts false.
 */
namespace BrataRen.MergeDragons
{
	public static class DEBUG
	{
		public static bool PrintSaveLoadMessages = false;
	}
}
