namespace BrataRen.MergeDragons
{
	/// <summary>
	/// A level's saved stats, one tag a field in its save file.
	/// </summary>
	public class SaveData_LevelStats
	{
		public int m_timesWon;
		public int m_timesLost;
		public int m_maxStarsAchieved;
		public int m_highScore;
		public float m_bestTime = -1f;
		public int m_timesWonSinceLastReward;
		public int m_numProgressRewardsCollected;
		public int m_timesExitedWithoutEnd;

		public SaveData_LevelStats()
		{
		}

		/// <summary>
		/// Throws when a tag is missing or does not parse.
		/// </summary>
		public SaveData_LevelStats( ES2Reader reader )
		{
			m_timesWon = reader.Read<int>( "timesWon" );
			m_timesLost = reader.Read<int>( "timesLost" );
			m_maxStarsAchieved = reader.Read<int>( "maxStarsAchieved" );
			m_highScore = reader.Read<int>( "highScore" );
			m_bestTime = reader.Read<float>( "bestTime" );
			m_timesWonSinceLastReward = reader.Read<int>( "timesWonSinceLastReward" );
			m_numProgressRewardsCollected = reader.Read<int>( "numProgressRewardsCollected" );
			m_timesExitedWithoutEnd = reader.Read<int>( "timesExitedWithoutEnd" );
		}
	}
}
