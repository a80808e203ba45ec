namespace BrataRen.MergeDragons
{
	public static class GGSave
	{
		/// <summary>
		/// A reader on the save file of that name; it throws when the file cannot be read.
		/// </summary>
		public static ES2Reader GetReader( string file )
		{
			return new ES2Reader( SaveLoad.FullPath( file ) );
		}
	}
}
