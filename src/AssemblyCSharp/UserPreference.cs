/*
 * Keeps four int settings in static fields and writes each to PlayerPrefs when it changes. The
 * getters return only the cached statics, which start at 0 and are never read back from
 * PlayerPrefs here. The sound and music keys reuse SoundFXManager's constants, so both classes
 * address the same PlayerPrefs entries.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class UserPreference
	{
		//Generic
		public const string DISPLAY_LEVEL = "DISPLAY_LEVEL";
		public const string SOUND_SWITCH = SoundFXManager.SOUND_SWITCH_KEY;
		public const string MUSIC_SWITCH = SoundFXManager.MUSIC_SWITCH_KEY;
		public const string LANGUAGE_SWITCH = "LANGUAGE_SWITCH";

		public static int SOUND_SWITCH_VALUE;
		public static int MUSIC_SWITCH_VALUE;
		
		public static int LANGUAGE_VALUE;

		public static int DISPLAY_LEVEL_VALUE = 0;

		public static int GetDisplayLevel ()
		{
			return DISPLAY_LEVEL_VALUE;
		}
		
		
		public static int GetSoundOnOff ()
		{
			return SOUND_SWITCH_VALUE;
		}
		
		public static int GetMusicOnOff ()
		{
			return MUSIC_SWITCH_VALUE;
		}
		
		
		/// <summary>
		/// Each Update method sets the cache first, so the getters reflect the new value at once,
		/// even before PlayerPrefs is flushed to disk.
		/// </summary>
		public static void UpdateDisplayLevel (int value)
		{
			DISPLAY_LEVEL_VALUE = value;
			PlayerPrefs.SetInt (DISPLAY_LEVEL, DISPLAY_LEVEL_VALUE);
		}
		
		public static void UpdateSoundOnOff (int value)
		{
			SOUND_SWITCH_VALUE = value;
			PlayerPrefs.SetInt (SOUND_SWITCH, SOUND_SWITCH_VALUE);
		}
		
		public static void UpdateMusicOnOff (int value)
		{
			MUSIC_SWITCH_VALUE = value;
			PlayerPrefs.SetInt (MUSIC_SWITCH, MUSIC_SWITCH_VALUE);
		}
		
		public static void UpdateLanguage (int value)
		{
			LANGUAGE_VALUE = value;
			PlayerPrefs.SetInt (LANGUAGE_SWITCH, LANGUAGE_VALUE);
		}
		
	}
}
