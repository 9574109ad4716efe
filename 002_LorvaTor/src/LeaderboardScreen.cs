using System.Collections;
using System.Collections.Generic;
using TorsaNix.RestApi;
using DG.Tweening;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.ScreenModule;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen that lists ranked players in batches of ITERATION_SHOWED, adding the next batch when the
/// scroll view nears the bottom; the current player is shown separately in CurrentPlayerInfo.
/// </summary>
public class LeaderboardScreen : BaseScreen {

	public GameObject LeaderboardPlayerInfoPrefab;
	public Transform LeaderboardPlayerInfoContainer;
	public GameObject LoadingIcon;

	public GameObject LoadingLeaderboardInfo;
	public GameObject EmptyLeaderboardMessage;

	public ScrollRect ScrollView;

	public LeaderboardPlayerInfo CurrentPlayerInfo;

	private List<FetchGameRank> m_LeaderboardUserData;

	private int m_CurrentlyShowed;
	private int m_MaxShowed;

	private const int ITERATION_SHOWED = 50;

	private Coroutine m_LeaderboardInstantiationCoroutine;

	private Tween m_ActiveTween;

	// Use this for initialization
	void Start () {
		// Clears placeholder rows but keeps the loading and empty-message objects, which live in
		// the same container.
		foreach (Transform tr in LeaderboardPlayerInfoContainer.transform) {
			if (tr == LoadingLeaderboardInfo.transform || tr == EmptyLeaderboardMessage.transform) {
				continue;
			}

			Destroy (tr.gameObject);
		}

		MonoSingleton<NordadexManager>.Instance.RestApi.GetRankLeaderboardInfo ("TerraformingMars", OnLeaderboardDataReceived, null);

		CurrentPlayerInfo.SetName (MonoSingleton<NordadexManager>.Instance.ServerConnection.Player.DowPlayer.name);
	}

	private void OnLeaderboardDataReceived(List<FetchGameRank> aLeaderboardUserData) {
		m_LeaderboardUserData = aLeaderboardUserData;

		int ranking = aLeaderboardUserData.Count;

		InstantiateNextIteration();
	}

	private void InstantiateNextIteration() {
		//Avoid cheater from not connected to internet, also we can only instantiate if a coroutine is not running already
		if (m_LeaderboardInstantiationCoroutine != null || m_LeaderboardUserData == null || m_CurrentlyShowed >= m_LeaderboardUserData.Count) {
			return;
		}

		m_LeaderboardInstantiationCoroutine = StartCoroutine (InstantiateNextIteration_Coroutine ());
	}

	private IEnumerator InstantiateNextIteration_Coroutine() {
		WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame ();

		// From the second batch on, the loading row is moved to the bottom and the view is tweened
		// there so the user sees more is coming.
		if (m_CurrentlyShowed != 0) {
			LoadingLeaderboardInfo.SetActive (true);
			LoadingLeaderboardInfo.transform.SetAsLastSibling ();

			yield return waitEndOfFrame;

			m_ActiveTween = DOTween.Sequence().Append(DOTween.To (delegate (float value) {
				ScrollView.verticalNormalizedPosition = value;
			}, ScrollView.verticalNormalizedPosition, 0f, 0.5f));

			yield return new WaitForSeconds (0.5f);

			m_ActiveTween = null;
		}

		// Clamped to the data count, so a list of 120 gives batches ending at 50, 100 and 120.
		m_MaxShowed += ITERATION_SHOWED;
		if (m_MaxShowed > m_LeaderboardUserData.Count) {
			m_MaxShowed = m_LeaderboardUserData.Count;
		}

		List<GameObject> createdGameObjects = new List<GameObject> ();

		for (int i = m_CurrentlyShowed; i < m_MaxShowed; i++) {	
			// The current player's entry fills CurrentPlayerInfo instead of a row, so a batch can
			// add one row fewer than its range.
			if (m_LeaderboardUserData [i].Id == MonoSingleton<NordadexManager>.Instance.RestApi.User.UserId) {
				CurrentPlayerInfo.Initialize (m_LeaderboardUserData [i]);
				continue; //Dont add current player to the leaderboard
			}

			LeaderboardPlayerInfo playerInfo = Instantiate (LeaderboardPlayerInfoPrefab).GetComponent<LeaderboardPlayerInfo> ();
			playerInfo.transform.SetParent (LeaderboardPlayerInfoContainer, true);

			RectTransform rt = playerInfo.GetComponent<RectTransform> ();
			rt.anchoredPosition3D = new Vector3 (rt.anchoredPosition3D.x, rt.anchoredPosition3D.y, 0f);
			rt.localScale = Vector3.one;

			playerInfo.Initialize (m_LeaderboardUserData [i]);
			// Rows stay hidden until the whole batch exists, then appear together.
			playerInfo.gameObject.SetActive (false);

			createdGameObjects.Add (playerInfo.gameObject);
			yield return waitEndOfFrame;
		}

		// Taken from m_MaxShowed, so the loading and empty-message children and the skipped
		// current player do not shift the next start index.
		m_CurrentlyShowed = m_MaxShowed;

		foreach (GameObject go in createdGameObjects) {
			go.SetActive (true);
		}

		LoadingLeaderboardInfo.SetActive (false);

		// Cleared last so InstantiateNextIteration refuses new batches until this one is fully
		// shown.
		m_LeaderboardInstantiationCoroutine = null;
	}

	public void OnBackButtonTriggered() {
		MonoSingleton<ScreenManager>.Instance.ShowScreen (EScreen.MainMenuScreen);
		MonoSingleton<ScreenManager>.Instance.HideScreen (this);
	}

	public void OnScrollValueChanged (Vector2 aScrollValue) {
		//A scroll value below 0.1f means we are near the bottom of the scroll view, which leaves time to instantiate the next batch
		if (aScrollValue.y < 0.1f) {
			InstantiateNextIteration ();
		}

		//Any scroll while the automatic scroll tween is running kills the animation
		if (m_ActiveTween != null) {
			DOTween.Kill (m_ActiveTween);
		}
	}
}
