// Stand-in of the log viewer Reporter: it keeps the logs the game writes and draws them when
// shown (the "Reporter_show" preference).
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	/// <summary>The most logs kept; older ones are dropped.</summary>
	private const int MAX_LOGS = 1000;

	private readonly List<string> m_Logs = new List<string>();
	private bool m_IsInitialized;

	/// <summary>Starts collecting the logs.</summary>
	public void Initialize()
	{
		if (m_IsInitialized)
		{
			return;
		}
		m_IsInitialized = true;
		Application.logMessageReceived += OnLogMessageReceived;
	}

	private void OnDestroy()
	{
		if (m_IsInitialized)
		{
			Application.logMessageReceived -= OnLogMessageReceived;
		}
	}

	/// <summary>Draws the kept logs, one a line, when the viewer is shown.</summary>
	public void OnGUIDraw()
	{
		if (PlayerPrefs.GetInt("Reporter_show", 0) == 0)
		{
			return;
		}
		for (int i = 0; i < m_Logs.Count; i++)
		{
			GUI.Label(new Rect(0, i * 20, Screen.width, 20), m_Logs[i]);
		}
	}

	private void OnLogMessageReceived(string aCondition, string aStackTrace, LogType aType)
	{
		m_Logs.Add(aType + ": " + aCondition);
		if (m_Logs.Count > MAX_LOGS)
		{
			m_Logs.RemoveAt(0);
		}
	}
}
