namespace BrataRen.MergeDragons
{
	/// <summary>
	/// A home area's saved stats. Throws when a tag is missing or does not parse.
	/// </summary>
	public class SaveData_HomeStats
	{
		public int m_starsEarned;
		public int m_dragonPower;

		public SaveData_HomeStats( ES2Reader reader )
		{
			m_starsEarned = reader.Read<int>( "starsEarned" );
			m_dragonPower = reader.Read<int>( "dragonPower" );
		}
	}
}
