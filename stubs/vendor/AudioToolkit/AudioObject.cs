// Stand-in of the audio toolkit's AudioObject: one playing instance of an item, on its own
// object; nothing is heard, the object keeps the play's state and times its end.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public delegate void AudioEventDelegate(AudioObject aAudioObject);

	#region Attributes

	public string audioID;
	public AudioItem audioItem;
	public AudioSubItem subItem;
	/// <summary>The object's own volume, 0..1, before category and global volume.</summary>
	public float volume = 1f;
	/// <summary>Called once when a non-looping play reaches its end.</summary>
	public AudioEventDelegate completelyPlayedDelegate;
	/// <summary>The AudioController.systemTime the play starts (after its delay).</summary>
	public double startedPlayingAtTime;

	private bool m_IsPlaying;
	private bool m_IsPaused;
	private double m_PausedAtTime;

	#endregion

	#region Properties

	/// <summary>Seconds left of the current play; looping plays never end.</summary>
	public float timeUntilEnd
	{
		get
		{
			double now = m_IsPaused ? m_PausedAtTime : AudioController.systemTime;
			return Mathf.Max(0f, (float)(startedPlayingAtTime + audioItem.Length - now));
		}
	}

	#endregion

	#region Public Methods

	public void Play(float aDelay = 0f)
	{
		startedPlayingAtTime = AudioController.systemTime + aDelay;
		m_IsPlaying = true;
		m_IsPaused = false;
	}

	public void Stop()
	{
		AudioController.Forget(this);
		m_IsPlaying = false;
		Destroy(gameObject);
	}

	/// <summary>No sound is heard, so there is nothing to fade: the object stops at once.</summary>
	public void Stop(float aFadeOutLength)
	{
		Stop();
	}

	public void Stop(float aFadeOutLength, float aStartToFadeTime)
	{
		Stop();
	}

	public void Pause()
	{
		if (m_IsPlaying && !m_IsPaused)
		{
			m_IsPaused = true;
			m_PausedAtTime = AudioController.systemTime;
		}
	}

	public void Pause(float aFadeOutTime)
	{
		Pause();
	}

	public void Unpause()
	{
		if (m_IsPaused)
		{
			m_IsPaused = false;
			startedPlayingAtTime += AudioController.systemTime - m_PausedAtTime;
		}
	}

	public void Unpause(float aFadeInTime)
	{
		Unpause();
	}

	public bool IsPaused()
	{
		return m_IsPaused;
	}

	public bool IsPlaying()
	{
		return m_IsPlaying && !m_IsPaused;
	}

	#endregion

	#region Unity Methods

	/// <summary>Ends a play that reached its length, unless it loops.</summary>
	private void Update()
	{
		if (!m_IsPlaying || m_IsPaused || audioItem.Loop != AudioItem.LoopMode.PlayOnce || timeUntilEnd > 0f)
		{
			return;
		}
		AudioEventDelegate completed = completelyPlayedDelegate;
		Stop();
		if (completed != null)
		{
			completed(this);
		}
	}

	#endregion
}
