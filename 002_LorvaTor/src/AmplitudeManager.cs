using System;
using System.Collections.Generic;
using System.IO;
using LorvaTor;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's analytics sink. With no analytics service here, each event is appended as one JSON
/// line (time, name, attributes, gameplay seconds of the session) to analytics.log under the
/// persistent data path.
/// </summary>
public class AmplitudeManager : MonoSingleton<AmplitudeManager>
{
	#region Fields

	private string m_LogPath;
	private float m_GamePlayStart = -1f;
	private float m_GamePlaySeconds;

	#endregion

	/// <summary>
	/// The log file's path; set by Initialize, so events before it are not written.
	/// </summary>
	public string LogPath
	{
		get { return m_LogPath; }
	}

	public void Initialize()
	{
		m_LogPath = Path.Combine(Application.persistentDataPath, "analytics.log");
	}

	/// <summary>
	/// Appends the event to the log; an event that cannot be written is only reported.
	/// </summary>
	public void LogEvent(string aEventName, Dictionary<string, object> aAttributes = null)
	{
		if (m_LogPath == null)
		{
			return;
		}
		var lEntry = new Dictionary<string, object>
		{
			{ "time", DateTime.UtcNow.ToString("o") },
			{ "event", aEventName },
			{ "attributes", aAttributes },
			{ "time_session_gameplay", Mathf.RoundToInt(m_GamePlaySeconds) },
		};
		try
		{
			Directory.CreateDirectory(Path.GetDirectoryName(m_LogPath));
			File.AppendAllText(m_LogPath, JsonConvert.SerializeObject(lEntry) + Environment.NewLine);
		}
		catch (Exception e)
		{
			Debug.LogWarning("Analytics event " + aEventName + " not written: " + e.Message);
		}
	}

	/// <summary>
	/// Counts the session's gameplay time: true when a game starts or resumes, false when it stops.
	/// </summary>
	public void UpdateTimeSessionGamePlay(bool aIsPlaying)
	{
		if (aIsPlaying)
		{
			m_GamePlayStart = Time.unscaledTime;
		}
		else if (m_GamePlayStart >= 0f)
		{
			m_GamePlaySeconds += Time.unscaledTime - m_GamePlayStart;
			m_GamePlayStart = -1f;
		}
	}

	/// <summary>
	/// A session id unique to this moment: Unix milliseconds, the device and a random part.
	/// </summary>
	public static string GetTimestampID(string aDeviceId, string aRandomPart)
	{
		long lMilliseconds = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
		return lMilliseconds + "_" + aDeviceId + "_" + aRandomPart;
	}
}
