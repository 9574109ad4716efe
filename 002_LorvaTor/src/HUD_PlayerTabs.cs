/*
 * Builds and coordinates the HUD tabs for all players. Initialize creates one tab per player in
 * generation order, plus an extra tab keyed -1 with no player data in solo games, and stores each
 * tab by local player ID before subscribing to the static phase-end event. Later calls either fan
 * out to every tab or address one tab by ID. TriggerReorderAnimation moves the first tab in
 * generation order to the last tab's place while the others slide up. OnDestroy removes the
 * phase-end subscription.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LorvaTor;
using LorvaTor.Audio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inputs passed once to Initialize; PlayerTabPrefab is instantiated for each tab.
/// </summary>
public class PlayerTabsInitInfo
{
	public TM_Game Game;
	public TM_GameDataSet GameDataSet;
	public HUDScreen HUDScreen;
	public HUD_PlayerTab PlayerTabPrefab;
}

public class HUD_PlayerTabs : MonoBehaviour 
{
	#region PUBLIC FIELDS

	public Transform PlayerContainer;
	public HUD_PlayerTab PlayerInfoPrefab;

	///FIELDS FOR COUNTERS ANIMATION

	public float PreAnimationInterval = 0.5f;
	/// <summary>
	/// With PreAnimationInterval and PostAnimationInterval, sets TriggerReorderAnimation's timing
	/// in seconds: wait before, move duration, wait after; all three become 0 during a game reload.
	/// </summary>
	public float AnimationInterval = 1f;
	public float PostAnimationInterval = 0.5f;

	#endregion
	#region PRIVATE FIELDS
	private GameFlow m_GameFlow;
	private TM_GameInfo m_GameInfo;
	#endregion

	//player_id, playerTab
	public Dictionary<int, HUD_PlayerTab> m_PlayerTabs = new Dictionary<int, HUD_PlayerTab>();

	#region PUBLIC METHODS

	public void Initialize(PlayerTabsInitInfo aInitInfo)
    {
		this.m_GameInfo = aInitInfo.Game.GameInfo;
		this.m_GameFlow = aInitInfo.Game.GameFlow;

		List<int> playerIDs = m_GameInfo.GenerationPlayerOrder;
        // One init info object is reused, and its player fields are overwritten before each tab is
        // initialized.
        PlayerTabInitInfo playerTabInitInfo = new PlayerTabInitInfo();
        playerTabInitInfo.Game = aInitInfo.Game;
        playerTabInitInfo.GameDataSet = aInitInfo.GameDataSet;
        playerTabInitInfo.HUDScreen = aInitInfo.HUDScreen;

        foreach(int playerID in playerIDs)
        {
            playerTabInitInfo.PlayerBoardData = aInitInfo.Game.GameData.GetPlayerBoardData(playerID);
            playerTabInitInfo.Player = m_GameInfo.GetPlayerWithLocalId(playerID);
            InitializePlayerTab(aInitInfo.PlayerTabPrefab, playerTabInitInfo, playerID);
        }

	    // Solo games get one more tab with null board data and player, stored under key -1; calls
	    // that look tabs up by key, such as ForceTerraformingRate, must then also cover -1.
	    if (this.m_GameInfo.IsSoloModeGame())
	    {
		    playerTabInitInfo.PlayerBoardData = null;
		    playerTabInitInfo.Player = null;
            InitializePlayerTab(aInitInfo.PlayerTabPrefab, playerTabInitInfo, -1);
        }

        // Attached only after the tabs exist, so the phase-end reset always finds them.
        AttachListeners();
	}

	private void InitializePlayerTab(HUD_PlayerTab aPlayerTabPrefab, PlayerTabInitInfo aInitInfo, int aPlayerID)
	{
		HUD_PlayerTab playerTab = Instantiate(aPlayerTabPrefab, this.PlayerContainer);

		playerTab.Initialize(aInitInfo);

		// A repeated ID overwrites the stored reference.
		this.m_PlayerTabs[aPlayerID] = playerTab;

		playerTab.HidePannels();
	}

	private void OnDestroy()
	{
		DetachListeners();
	}

	public void ShowResourcePanel(List<EResourceType> aResources)
	{
		foreach (KeyValuePair<int, HUD_PlayerTab> playerTab in this.m_PlayerTabs)
		{
			playerTab.Value.ShowResourcePanel(aResources);
		}
	}

	public void HideResourcePanel()
	{
        foreach (KeyValuePair<int, HUD_PlayerTab> playerTab in this.m_PlayerTabs)
		{
			playerTab.Value.HideResourcePanel();
		}
	}

	public void UpdatePlayer(int aPlayerLocalID)
	{
		// Throws KeyNotFoundException for an ID that has no tab.
		this.m_PlayerTabs[aPlayerLocalID].UpdateAllInfo();
	}

	public void ResetAllPlayerTabs(bool aUpdateAll = true)
	{
        foreach (KeyValuePair<int, HUD_PlayerTab> playerTab in this.m_PlayerTabs)
		{
            playerTab.Value.ResetPlayerTab(aUpdateAll);
		}
	}

    public HUD_PlayerTab GetHudPlayer(int aPlayerLocalID)
    {
        return this.m_PlayerTabs[aPlayerLocalID];
    }

    public void TriggerReorderAnimation(Action aCallback)
    {
        bool isGameReload = this.m_GameFlow.IsReloadingGame;
        List<int> generationOrder = this.m_GameInfo.GenerationPlayerOrder;

        HUD_PlayerTab targetPlayerTab = m_PlayerTabs[generationOrder[0]];
        RectTransform targetPlayerTabRectTransform = targetPlayerTab.transform as RectTransform;
        LayoutElement targetLayoutElement = targetPlayerTab.GetComponent<LayoutElement>();

        // Taking the moving tab out of the layout lets it be positioned freely, but the others
        // would then jump up at once, so the top padding below grows by one tab to hold them in
        // place.
        targetLayoutElement.ignoreLayout = true;

        //get target player tab position
        HUD_PlayerTab lastPlayerTab = this.m_PlayerTabs[generationOrder[generationOrder.Count - 1]];
        RectTransform lastPlayerTabRectTransform = lastPlayerTab.transform as RectTransform;

        // Read before any layout change, so the moving tab aims at where the last tab sits now.
        Vector3 endPos = lastPlayerTabRectTransform.anchoredPosition3D;

        int tabHeight = (int)targetPlayerTabRectTransform.rect.size.y;
        VerticalLayoutGroup playerTabsLayoutGroup = PlayerContainer.GetComponent<VerticalLayoutGroup>();

	    int initialTopPadding = playerTabsLayoutGroup.padding.top;
        // E.g. tab height 80, top padding 10 and spacing 5 give 95; the padding tween then runs
        // from 95 back to 10 while the tab moves, so the other tabs slide up by one slot.
        int finalTopPadding = tabHeight + initialTopPadding + (int)playerTabsLayoutGroup.spacing;
	    playerTabsLayoutGroup.padding.top = finalTopPadding;

		// During a reload every interval and duration is 0 and no sound plays, so the reorder
		// completes almost at once.
		if (!isGameReload)
			AudioInterface.PlaySound("SFX_INGAME_PLAYERORDERCHANGE");

        DOTween.Sequence()
            .PrependInterval((!isGameReload) ? PreAnimationInterval : 0)
            .Append(targetPlayerTabRectTransform.DOAnchorPos3D(endPos, (!isGameReload) ? AnimationInterval : 0))
            .Join(DOTween.To(delegate (float top)
            {
                playerTabsLayoutGroup.padding.top = (int)top;
                // The layout is rebuilt on every tween step so each padding change shows
                // immediately.
                LayoutRebuilder.ForceRebuildLayoutImmediate(PlayerContainer.transform as RectTransform);

            }, finalTopPadding, initialTopPadding, (!isGameReload) ? AnimationInterval : 0))
            .AppendInterval((!isGameReload) ? PostAnimationInterval : 0)
            .AppendCallback(delegate
            {
                // Making the tab the last sibling and restoring its layout lets the layout group
                // place it last, at the spot it was tweened to; aCallback runs only after this.
                targetPlayerTab.transform.SetAsLastSibling();
                targetLayoutElement.ignoreLayout = false;
                if (aCallback != null)
                    aCallback();

            });
    }

    public void UnhighlightAllPlayerTabs()
    {
        foreach (KeyValuePair<int, HUD_PlayerTab> keyValuePair in this.m_PlayerTabs)
        {
            keyValuePair.Value.HidePlayerTurnIndicator();
        }
    }

    public void TriggerAnimation(int aPlayerID, int aTerraformingRating, Action aCallback)
    {
        this.GetHudPlayer(aPlayerID).TriggerAnimation(aTerraformingRating, aCallback);
    }

    public void ForceTerraformingRate(Dictionary<int, TM_PlayerBoardData> aBoardData)
    {
        foreach (var tab in m_PlayerTabs)
        {
			// aBoardData must hold every tab key, including -1 in solo games, or the indexer
			// throws.
			tab.Value.ForceTerraformingRate(aBoardData[tab.Key]);
        }
    }

	#endregion
	#region LISTENERS

	private void AttachListeners()
	{
		TM_Phase.PhaseEnd += OnPhaseEnd;
	}

	private void DetachListeners()
	{
		// PhaseEnd is static, so without this removal the event would keep calling a destroyed
		// component.
		TM_Phase.PhaseEnd -= OnPhaseEnd;
	}

	private void OnPhaseEnd(TM_Phase aEndingPhase)
	{
		switch (aEndingPhase.StateMachineID)
		{
			// Only the final plant conversion phase is handled; when it ends, every tab is reset
			// with a full update.
			case EStateMachine.FinalPlantConversion:
				OnFinalPlantConversionEnd();
				break;
		}
	}

	private void OnFinalPlantConversionEnd()
	{
		ResetAllPlayerTabs();
	}

	#endregion
}
