/*
 * Builds the resume-games list: one row per started server game plus one per local save, kept in
 * m_GameInfos under GameInfoContainer. Start fills the list and picks a tab. It then subscribes
 * UpdateGameList to the connection's started-game-list event, so each new server list refreshes
 * the rows, and OnDestroy removes that subscription. The two tab buttons double as tab state: the
 * button of the visible tab is non-interactable. UpdateGameList reads those flags to decide
 * whether the rows it creates start visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using com.zenmerix.async;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.ScreenModule;
using LorvaTor.Audio;
using LorvaTor.Localization;

public class ResumeGamesScreen : BaseScreen
{
	[Header("Resume game elements")]
	public Transform GameInfoContainer;
	public GameObject GameInfoPrefab;
	public Button OnlineGameBtn;
	public Button LocalGameBtn;
	public TextMeshProUGUI m_TxtNoGame;
	/// <summary>
	/// Holds only the most recently created local row. Every local row is also in m_GameInfos.
	/// </summary>
	private ResumeGameScreenGameInfo m_LocalGameInfo;

	private List<ResumeGameScreenGameInfo> m_GameInfos = new List<ResumeGameScreenGameInfo>();

	void Start()
	{
		UpdateGameList();

		// The online tab opens only when the player is logged in, has at least one started server
		// game and has no local saves. Otherwise the local tab opens, even when it is empty.
		if (MonoSingleton<NordadexManager>.Instance.IsLoggedIn() && MonoSingleton<NordadexManager>.Instance.ServerConnection.GetStartedGamesCount() > 0 && MonoSingleton<SaveGameManager>.Instance.GetLocalGames().Count == 0)
		{
			ShowOnlineGame();
		}
		else
		{
			ShowLocalGame();
		}

		// Update the status table
		MonoSingleton<NordadexManager>.Instance.ServerConnection.StartedGameListReceivedEvent += UpdateGameList;
	}

	private void OnDestroy()
	{
		// Unsubscribes only while the manager still exists.
		if (MonoSingleton<NordadexManager>.IsInstantiated)
		{
			MonoSingleton<NordadexManager>.Instance.ServerConnection.StartedGameListReceivedEvent -= UpdateGameList;
		}

		base.OnDestroy();
	}
	
	/// <summary>
	/// Local rows are always destroyed and recreated from the save manager. Server rows are kept
	/// while their game is still listed and not ignored, and new games get a row. Example: with
	/// rows for games 5 and 8 and a server list of 8 and 9, row 5 is destroyed, row 8 stays and row
	/// 9 is added.
	/// </summary>
	public void UpdateGameList()
	{
		List<StatusReport> listGame = new List<StatusReport>(MonoSingleton<NordadexManager>.Instance.ServerConnection.GetStartedGamesList());

		// Remove old games:

		for (int i = m_GameInfos.Count - 1; i >= 0; i--)
		{
			// The loop walks backwards so RemoveAt does not shift rows still to be checked.
			// IsLocalGame is tested first, so a local row's unset StatusReport is never read.
			if (m_GameInfos[i].IsLocalGame || !listGame.Exists(s => s.game_id == m_GameInfos[i].StatusReport.game_id) || MonoSingleton<ApplicationManager>.Instance.Configuration.GameToIgnore.Contains(m_GameInfos[i].StatusReport.game_id))
			{
				Destroy(m_GameInfos[i].gameObject);
				m_GameInfos.RemoveAt(i);
			}
		}

		// Add the new games:
		List<long> listGameId = new List<long>();
		// Every server id goes into listGameId, including the games skipped below, before the list
		// is passed to CleanGameToIgnore.
		foreach (StatusReport statusReport in listGame)
		{
			listGameId.Add(statusReport.game_id);
			// The online game currently loaded in the game manager gets no row.
			if (MonoSingleton<GameManager>.Instance.Game != null && MonoSingleton<GameManager>.Instance.Game.GameInfo.IsOnline && MonoSingleton<GameManager>.Instance.Game.GameInfo.GameID == statusReport.game_id)
			{
				continue;
			}

			if (m_GameInfos.Exists(g => g.StatusReport.game_id == statusReport.game_id) || MonoSingleton<ApplicationManager>.Instance.Configuration.GameToIgnore.Contains(statusReport.game_id))
			{
				continue;
			}

			ResumeGameScreenGameInfo gameInfo = Instantiate(GameInfoPrefab).GetComponent<ResumeGameScreenGameInfo>();
			gameInfo.transform.SetParent(GameInfoContainer.transform, true);
			// Each new row moves to sibling index 1, so rows created later sit above earlier ones,
			// after the container's first child.
			gameInfo.transform.SetSiblingIndex(1);
			gameInfo.transform.localScale = Vector3.one;

			RectTransform gameInfoPos = gameInfo.GetComponent<RectTransform>();
			gameInfoPos.anchoredPosition3D = new Vector3(gameInfoPos.anchoredPosition3D.x, gameInfoPos.anchoredPosition3D.y, 0f);

			gameInfo.Initialize(this, statusReport);

			m_GameInfos.Add(gameInfo);

			// New server rows are visible only while the online tab is active, which is when
			// LocalGameBtn is interactable.
			gameInfo.gameObject.SetActive(LocalGameBtn.interactable);
		}

		MonoSingleton<ApplicationManager>.Instance.CleanGameToIgnore(listGameId);


		List<LocalGameSave> localGames = MonoSingleton<SaveGameManager>.Instance.GetLocalGames();
		if (localGames != null)
		{
			foreach (LocalGameSave saveGame in localGames)
			{
				m_LocalGameInfo = Instantiate(GameInfoPrefab).GetComponent<ResumeGameScreenGameInfo>();
				m_LocalGameInfo.transform.SetParent(GameInfoContainer.transform, true);
				m_LocalGameInfo.transform.localScale = Vector3.one;
				m_LocalGameInfo.transform.SetSiblingIndex(1);

				RectTransform gameInfoPos = m_LocalGameInfo.GetComponent<RectTransform>();
				gameInfoPos.anchoredPosition3D = new Vector3(gameInfoPos.anchoredPosition3D.x, gameInfoPos.anchoredPosition3D.y, 0f);

				m_LocalGameInfo.Initialize(this, saveGame);
				m_GameInfos.Add(m_LocalGameInfo);
				// Local rows are visible only while the local tab is active, which is when
				// OnlineGameBtn is interactable.
				m_LocalGameInfo.gameObject.SetActive(OnlineGameBtn.interactable);
			}
		}
	}

	/// <summary>
	/// Shows only the local rows and shows the no-game text when there are none. It marks the local
	/// tab active by disabling that tab's own button.
	/// </summary>
	public void ShowLocalGame()
	{
		int count = 0;
		for (int i = 0; i < m_GameInfos.Count; i++)
		{
			m_GameInfos[i].gameObject.SetActive(m_GameInfos[i].IsLocalGame);
			if (m_GameInfos[i].IsLocalGame)
			{
				count++;
			}
		}
		m_TxtNoGame.gameObject.SetActive(count == 0);

		OnlineGameBtn.interactable = true;
		LocalGameBtn.interactable = false;
	}

	public void ShowOnlineGame()
	{
		int count = 0;
		for(int i = 0; i < m_GameInfos.Count; i++)
		{
			m_GameInfos[i].gameObject.SetActive(!m_GameInfos[i].IsLocalGame);
			if (!m_GameInfos[i].IsLocalGame)
			{
				count++;
			}
		}
		m_TxtNoGame.gameObject.SetActive(count == 0);

		OnlineGameBtn.interactable = false;
		LocalGameBtn.interactable = true;
	}

	/// <summary>
	/// UpdateGameList filters ignored ids in both its removal pass and its add pass.
	/// </summary>
	public void AddIgnoreGame(long aGameId)
    {
		MonoSingleton<ApplicationManager>.Instance.AddGameToIgnore(aGameId);
	}
}
