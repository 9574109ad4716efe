/*
 * Fills one row of a game list from a GameDetails record: the name, the time limit with a
 * localized unit, the joined-player count, and a favorite icon shown when any player is a friend.
 * SetupGameInfo must run first, because it stores the details that SetPlayerQuantity, OnInfo and
 * OnJoin read later. OnJoin hands those details back to the callback given at setup.
 */
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameInfoUI : MonoBehaviour {
	[Header("References")]
	[SerializeField] private Image Avatar = null;
	[SerializeField] private GameObject FavoriteIcon = null;
	[SerializeField] private TextMeshProUGUI TxtGameName = null;
	[SerializeField] private TextMeshProUGUI TxtPlayerQuantity = null;
	[SerializeField] private TextMeshProUGUI TxtGameTime = null;
	[SerializeField] private Button BtnJoin = null;

	private com.zenmerix.async.GameDetails m_GameDetails = null;
	private Action<com.zenmerix.async.GameDetails> m_Callback = null;

	public void SetupGameInfo(com.zenmerix.async.GameDetails aGameDetails, Action<com.zenmerix.async.GameDetails> aCallback = null) {
		m_GameDetails = aGameDetails;

		// A null callback keeps any callback stored by an earlier setup call rather than clearing
		// it.
		if (aCallback != null) {
			m_Callback = aCallback;
		}

		TxtGameName.text = aGameDetails.configuration.name;

		Debug.Log(aGameDetails.configuration.timeout);
		// Picks the unit by testing thresholds from largest down. A timeout of 7200 fails the
		// 86400 test but passes 3600, so the hours abbreviation is used.
		string unitOfTime =
			aGameDetails.configuration.timeout >= 86400 ? 
			LocalizationInterface.GetLocalizedText("Menus/DaysAbbreviation") :
			aGameDetails.configuration.timeout >= 3600 ? 
			LocalizationInterface.GetLocalizedText("Menus/HoursAbbreviation") : LocalizationInterface.GetLocalizedText("Menus/MinutesAbbreviation");
		TxtGameTime.text = OnlineGameParameters.GetTimeStringFromValue(aGameDetails.configuration.timeout) + unitOfTime;

		SetPlayerQuantity();

		bool foundFriend = false;
		// Null entries are empty slots and are skipped, and the loop stops at the first friend
		// found.
		for (int i = 0; i < aGameDetails.players.Count; ++i) {
			if (aGameDetails.players[i] == null || !NordadexManager.Instance.ServerConnection.IsFriend(aGameDetails.players[i].w_w_w_id)) {
				continue;
			}
			foundFriend = true;
			break;
		}

		FavoriteIcon.SetActive(foundFriend);
	}

	private void SetPlayerQuantity() {
		int joinedPlayer = 0;
		// Counts only non-null slots, so four slots with two filled show 2 over the configured
		// max_players.
		for (int i = 0; i < m_GameDetails.players.Count; ++i) {
			if (m_GameDetails.players[i] != null) {
				++joinedPlayer;
			}
		}
		TxtPlayerQuantity.text = string.Format("<color=#5CF5CC>{0}</color> / {1}", joinedPlayer, m_GameDetails.configuration.max_players);
	}

	public void OnInfo() {
		LorvaTor.ScreenModule.ScreenManager.Instance.HideScreen(EScreen.ServerBrowserScreen, true);
		GameCreationData creationData = new GameCreationData(ECreationPanel.GameInfoOnline, true, false, m_GameDetails);
		LorvaTor.ScreenModule.ScreenManager.Instance.ShowScreen(EScreen.GameCreationScreen, string.Empty, creationData);
	}

	public void OnJoin() {
		m_Callback.Invoke(m_GameDetails);
	}
}
