// Stand-in of the audio toolkit's AudioController: plays items by id in categories ("SFX" for
// sounds, "Music", "Ambience") with category and global volumes. No clips ship and nothing is
// heard: each play makes an AudioObject that keeps its state and times its end, and the play
// is logged.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	#region Attributes

	private const string SFX_CATEGORY = "SFX";
	private const string MUSIC_CATEGORY = "Music";
	private const string AMBIENCE_CATEGORY = "Ambience";

	private static readonly Dictionary<string, AudioCategory> s_Categories = new Dictionary<string, AudioCategory>
	{
		{ SFX_CATEGORY, new AudioCategory { Name = SFX_CATEGORY } },
		{ MUSIC_CATEGORY, new AudioCategory { Name = MUSIC_CATEGORY } },
	};
	/// <summary>Every object playing or paused, in play order.</summary>
	private static readonly List<AudioObject> s_Playing = new List<AudioObject>();
	private static AudioObject s_CurrentMusic;
	private static AudioObject s_CurrentAmbience;
	private static float s_GlobalVolume = 1f;
	private static bool s_IsMusicEnabled = true;
	private static bool s_IsAmbienceEnabled = true;
	private static bool s_IsSoundMuted;

	#endregion

	#region Properties

	/// <summary>The clock plays are timed on: unscaled seconds.</summary>
	public static double systemTime
	{
		get { return Time.unscaledTime; }
	}

	#endregion

	#region Play

	/// <summary>Plays a sound of the SFX category; null while sounds are muted.</summary>
	public static AudioObject Play(string aAudioID, float aVolume, float aDelay, float aStartTime)
	{
		return s_IsSoundMuted ? null : PlayItem(aAudioID, SFX_CATEGORY, AudioItem.LoopMode.PlayOnce, aVolume, aDelay);
	}

	/// <summary>Replaces the current music with a looping one; null while music is disabled.</summary>
	public static AudioObject PlayMusic(string aAudioID, float aVolume, float aDelay, float aStartTime)
	{
		if (!s_IsMusicEnabled)
		{
			return null;
		}
		StopMusic(0f);
		s_CurrentMusic = PlayItem(aAudioID, MUSIC_CATEGORY, AudioItem.LoopMode.LoopSubitem, aVolume, aDelay);
		return s_CurrentMusic;
	}

	/// <summary>Replaces the current ambience with a looping one; null while ambience is disabled.</summary>
	public static AudioObject PlayAmbienceSound(string aAudioID, float aVolume, float aDelay, float aStartTime)
	{
		if (!s_IsAmbienceEnabled)
		{
			return null;
		}
		StopAmbienceSound(0f);
		s_CurrentAmbience = PlayItem(aAudioID, AMBIENCE_CATEGORY, AudioItem.LoopMode.LoopSubitem, aVolume, aDelay);
		return s_CurrentAmbience;
	}

	public static void Stop(string aAudioID, float aFadeOutLength)
	{
		foreach (AudioObject audioObject in GetPlayingAudioObjects(aAudioID, true))
		{
			audioObject.Stop(aFadeOutLength);
		}
	}

	public static bool IsPlaying(string aAudioID)
	{
		return GetPlayingAudioObjects(aAudioID, false).Count > 0;
	}

	/// <summary>The objects playing the item, the paused ones too with aIncludePaused.</summary>
	public static List<AudioObject> GetPlayingAudioObjects(string aAudioID, bool aIncludePaused)
	{
		return s_Playing.FindAll(o => o != null && o.audioID == aAudioID && (aIncludePaused || !o.IsPaused()));
	}

	public static void PauseAll(float aFadeOut)
	{
		s_Playing.ForEach(o => o.Pause(aFadeOut));
	}

	public static void UnpauseAll(float aFadeIn)
	{
		s_Playing.ForEach(o => o.Unpause(aFadeIn));
	}

	#endregion

	#region Music and ambience

	public static AudioObject GetCurrentMusic()
	{
		return s_CurrentMusic;
	}

	/// <summary>Stops the music; false when none played.</summary>
	public static bool StopMusic(float aFadeOut)
	{
		return StopCurrent(ref s_CurrentMusic, aFadeOut);
	}

	public static bool PauseMusic(float aFadeOut)
	{
		return PauseCurrent(s_CurrentMusic, aFadeOut);
	}

	public static bool UnpauseMusic(float aFadeIn)
	{
		return UnpauseCurrent(s_CurrentMusic, aFadeIn);
	}

	public static bool IsMusicPaused()
	{
		return s_CurrentMusic != null && s_CurrentMusic.IsPaused();
	}

	/// <summary>Disabling stops the current music and keeps new music from playing.</summary>
	public static void EnableMusic(bool aEnable)
	{
		s_IsMusicEnabled = aEnable;
		if (!aEnable)
		{
			StopMusic(0f);
		}
	}

	public static AudioObject GetCurrentAmbienceSound()
	{
		return s_CurrentAmbience;
	}

	public static bool StopAmbienceSound(float aFadeOut)
	{
		return StopCurrent(ref s_CurrentAmbience, aFadeOut);
	}

	public static bool PauseAmbienceSound(float aFadeOut)
	{
		return PauseCurrent(s_CurrentAmbience, aFadeOut);
	}

	public static bool UnpauseAmbienceSound(float aFadeIn)
	{
		return UnpauseCurrent(s_CurrentAmbience, aFadeIn);
	}

	public static bool IsAmbienceSoundPaused()
	{
		return s_CurrentAmbience != null && s_CurrentAmbience.IsPaused();
	}

	public static void EnableAmbienceSound(bool aEnable)
	{
		s_IsAmbienceEnabled = aEnable;
		if (!aEnable)
		{
			StopAmbienceSound(0f);
		}
	}

	/// <summary>While muted, sounds (not music) do not play.</summary>
	public static void MuteSound(bool aMute)
	{
		s_IsSoundMuted = aMute;
	}

	#endregion

	#region Volumes

	public static void SetCategoryVolume(string aName, float aVolume)
	{
		GetCategory(aName).Volume = aVolume;
	}

	public static float GetCategoryVolume(string aName)
	{
		return GetCategory(aName).Volume;
	}

	public static void SetGlobalVolume(float aVolume)
	{
		s_GlobalVolume = aVolume;
	}

	public static float GetGlobalVolume()
	{
		return s_GlobalVolume;
	}

	#endregion

	#region Private Methods

	/// <summary>The category by name, made on first use.</summary>
	private static AudioCategory GetCategory(string aName)
	{
		AudioCategory category;
		if (!s_Categories.TryGetValue(aName, out category))
		{
			category = new AudioCategory { Name = aName };
			s_Categories.Add(aName, category);
		}
		return category;
	}

	/// <summary>Makes the item (on first play) and an object playing it, and logs the play.</summary>
	private static AudioObject PlayItem(string aAudioID, string aCategory, AudioItem.LoopMode aLoop, float aVolume, float aDelay)
	{
		AudioCategory category = GetCategory(aCategory);
		AudioItem item;
		if (!category.AudioItems.TryGetValue(aAudioID, out item))
		{
			item = new AudioItem { Name = aAudioID, Loop = aLoop, category = category };
			category.AudioItems.Add(aAudioID, item);
		}
		AudioObject audioObject = new GameObject("AudioObject " + aAudioID).AddComponent<AudioObject>();
		DontDestroyOnLoad(audioObject.gameObject);
		audioObject.audioID = aAudioID;
		audioObject.audioItem = item;
		audioObject.subItem = item.subItems[0];
		audioObject.volume = aVolume;
		s_Playing.Add(audioObject);
		audioObject.Play(aDelay);
		Debug.Log("Audio: plays " + aAudioID + " (" + aCategory + ", volume " + (aVolume * category.Volume * s_GlobalVolume) + ")");
		return audioObject;
	}

	/// <summary>Drops a stopped object from the playing list; AudioObject.Stop calls it.</summary>
	internal static void Forget(AudioObject aAudioObject)
	{
		s_Playing.Remove(aAudioObject);
		if (s_CurrentMusic == aAudioObject)
		{
			s_CurrentMusic = null;
		}
		if (s_CurrentAmbience == aAudioObject)
		{
			s_CurrentAmbience = null;
		}
	}

	private static bool StopCurrent(ref AudioObject aCurrent, float aFadeOut)
	{
		if (aCurrent == null)
		{
			return false;
		}
		aCurrent.Stop(aFadeOut);
		aCurrent = null;
		return true;
	}

	private static bool PauseCurrent(AudioObject aCurrent, float aFadeOut)
	{
		if (aCurrent == null || aCurrent.IsPaused())
		{
			return false;
		}
		aCurrent.Pause(aFadeOut);
		return true;
	}

	private static bool UnpauseCurrent(AudioObject aCurrent, float aFadeIn)
	{
		if (aCurrent == null || !aCurrent.IsPaused())
		{
			return false;
		}
		aCurrent.Unpause(aFadeIn);
		return true;
	}

	#endregion
}
