/*
 * Holds five level-complete clips, each loaded by name from the Sounds folder when an AudioManager
 * is made. It plays any clip once, at the volume given, through its own AudioSource.
 */
using UnityEngine;

namespace BrataRen.MergeDragons
{
	public class AudioManager
	{
		const string k_soundFolder = "Sounds/";

		/// <summary>
		/// Resources.Load gives null when the Sounds folder has no file of that name.
		/// </summary>
		public AudioClip SFX_LevelComplete_1 = Resources.Load<AudioClip>( k_soundFolder + "SFX_LevelComplete_1" );
		public AudioClip SFX_LevelComplete_2 = Resources.Load<AudioClip>( k_soundFolder + "SFX_LevelComplete_2" );
		public AudioClip SFX_LevelComplete_3 = Resources.Load<AudioClip>( k_soundFolder + "SFX_LevelComplete_3" );
		public AudioClip SFX_LevelComplete_4 = Resources.Load<AudioClip>( k_soundFolder + "SFX_LevelComplete_4" );
		public AudioClip SFX_LevelComplete_5 = Resources.Load<AudioClip>( k_soundFolder + "SFX_LevelComplete_5" );

		AudioSource m_source = new AudioSource();

		public void Play( AudioClip clip, float vol )
		{
			m_source.PlayOneShot( clip, vol );
		}
	}
}
