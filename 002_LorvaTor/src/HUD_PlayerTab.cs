/*
 * Drives one player's tab on the game HUD: who the player is, corporation icon, terraforming
 * rating, a status line, pass and conversion markers, and the end-turn panel. Initialize binds the
 * tab to the game, the data set, the player's board data and the player, then subscribes to rating
 * changes and server ready messages. The public Handle* methods turn turn events into an
 * EPlayerTabStatus, and SetStatus picks the texts and panels for that status. HidePannels clears
 * panels and resets the stored status to None, so callers that need the status afterwards save it
 * first. A tab initialized without board data acts as a neutral player, and most methods then
 * return early.
 */
using RentaBex.PlayReal.Game.Domain.Message;
using DG.Tweening;
using com.zenmerix.@async;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.Audio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HUD_PlayerTab : MonoBehaviour
{
	public enum EPlayerTabStatus
	{
		None,
		ProductionPhase,
		Ready,
		Playing,
		Passed,
		ConversionPhase,
		ConversionDone
	}

	[SerializeField]
	private TextMeshProUGUI PlayerNameDebug;

	public HUD_EndTurnPanel EndTurnPanel;

	[SerializeField]
	private TextMeshProUGUI m_StatusText;

	[SerializeField]
	private HUD_IdentifierTab NormalTabIdentifier;

	[SerializeField]
	private HUD_IdentifierTab PlayerTabIdentifier;

	[SerializeField]
	private GameObject PanelPrimaryInfos;

	[SerializeField]
	private GameObject m_PanelSecondaryInfos;

	[SerializeField]
	private HUD_PlayerTabResourceController PlayerTabResourceController;

	[SerializeField]
	private Image CorporationImage;

	[SerializeField]
	private Image PassedImage;

	[SerializeField]
	private TextMeshProUGUI YouText;

	[SerializeField]
	private TextMeshProUGUI TerraformingRatingText;

	[SerializeField]
	private Button IdentifierPannelButton;

	[SerializeField]
	private Transform TabRessourceContainer;

	[SerializeField]
	private GameObject TabRessourcePrefab;

	[SerializeField]
	private TextMeshProUGUI PrimaryInfoQuantity;

	[Header("Animations")]
	[SerializeField]
	public Animator Animator;

	[SerializeField]
	private Animator TerraformingRatingAnimator;

	[SerializeField]
	private GameObject TerraformingRatingParticleSystem;

	[SerializeField]
	public Animator EffectsAnimator;

	[SerializeField]
	public TextCycle PlayingTextEffect;

	[Header("Tutorial")]
	[SerializeField]
	public GameObject TutorialArrow;

	[SerializeField]
	public GameObject TutorialArrow2;

	[SerializeField]
	private GameObject m_ArrowContainer;

	[Header("Highlights")]
	[SerializeField]
	private Image m_ImgHighlightGain;

	private EPlayerTabStatus _currentStatus;

	private TM_Player m_Player;

	private TM_PlayerBoardData m_PlayerData;

	private TM_Game m_CurrentGame;

	private TM_GameDataSet m_GameDataSet;

	private bool m_Initialized;

	private HUD_IdentifierTab CurrentIdentifierTab;

	private float m_TimeLeftTimer;

	private const float TIME_BETWEEN_UPDATE = 5f;

	public GameObject PanelSecondaryInfos => m_PanelSecondaryInfos;

	private string LocalizedYouText => LocalizationInterface.GetLocalizedText("Board/tab_you");

	/// <summary>
	/// The effects animator starts hidden; ShowPlayingStatus is what turns it back on.
	/// </summary>
	private void Awake()
	{
		EffectsAnimator.gameObject.SetActive(false);
	}

	private void Start()
	{
		// Replaces the serialized Animator with the component on this object.
		Animator = base.gameObject.GetComponent<Animator>();
		// Performs the first UpdateAllInfo when Initialize has already supplied board data; after
		// that m_Initialized lets Initialize refresh the tab itself.
		if (m_PlayerData != null && !m_Initialized)
		{
			UpdateAllInfo();
		}
		EndTurnPanel.Initialize();
		// Needs Initialize to have run first, because IsGameOnline reads m_CurrentGame and the
		// indicator works on CurrentIdentifierTab.
		HidePlayerTurnIndicator();
		if (TutorialArrow != null)
		{
			TutorialArrow.SetActive(value: false);
		}
		if (TutorialArrow2 != null)
		{
			TutorialArrow2.SetActive(value: false);
		}
		PlayerNameDebug.gameObject.SetActive(value: false);
		m_TimeLeftTimer = 5f;
	}

	/// <summary>
	/// Runs only while the player identifier is showing. UpdatePlayerTabText sets the timer back to
	/// 5 on every call, so the timer reaches zero only if one frame's deltaTime is 5 seconds or
	/// more.
	/// </summary>
	private void Update()
	{
		if (PlayerTabIdentifier.gameObject.activeSelf)
		{
			m_TimeLeftTimer -= Time.deltaTime;
			UpdatePlayerTabText();
		}
	}

	private void OnDestroy()
	{
		// Removes the server ready-message handler so the connection stops calling into a
		// destroyed tab.
		DetachListeners();
	}

	/// <summary>
	/// Online, "You" marks the local human's tab. Offline, it marks whichever tab's player has the
	/// turn. The current player's clock is then appended to the current player's tab.
	/// </summary>
	private void UpdatePlayerTabText()
	{
		if (m_CurrentGame == null)
		{
			return;
		}
		if (IsGameOnline())
		{
			YouText.text = ((!BoardDataUtils.IsLocalHumanPlayer(m_PlayerData)) ? string.Empty : (LocalizedYouText + " "));
		}
		else
		{
			YouText.text = ((!IsCurrentPlayer()) ? string.Empty : (LocalizedYouText + " "));
		}
		if (m_TimeLeftTimer > 0f && IsCurrentPlayer())
		{
			TM_Player playerWithLocalId = m_CurrentGame.GameInfo.GetPlayerWithLocalId(m_PlayerData.PlayerLocalID);
			YouText.text += playerWithLocalId.GetClockString(EClockStringType.DayHourMinSecHighest);
		}
		m_TimeLeftTimer = 5f;
	}

	public void Initialize(PlayerTabInitInfo aInitInfo)
	{
		m_CurrentGame = aInitInfo.Game;
		m_GameDataSet = aInitInfo.GameDataSet;
		// No board data means a neutral player: a white status label, no end-turn button, a blank
		// rating and the normal identifier.
		if (aInitInfo.PlayerBoardData == null)
		{
			ShowStatusText(LocalizationInterface.GetLocalizedText("Board/tab_NeutralPlayer"), Color.white);
			EndTurnPanel.HideEndTurnButton();
			TerraformingRatingText.text = string.Empty;
			CorporationImage = null;
			PlayerTabIdentifier.gameObject.SetActive(value: false);
			NormalTabIdentifier.gameObject.SetActive(value: true);
			CurrentIdentifierTab = NormalTabIdentifier;
		}
		else
		{
			m_PlayerData = aInitInfo.PlayerBoardData;
			// Keeps the rating text in step with later rating changes on the board data.
			m_PlayerData.OnTerraformingRatingChanged += SetTerraformingRating;
			m_Player = aInitInfo.Player;
			SetTerraformingRating(m_PlayerData.TerraformingRating);
			TM_Player playerWithLocalId = m_CurrentGame.GameInfo.GetPlayerWithLocalId(m_PlayerData.PlayerLocalID);
			// Also resets the stored status to None, through HidePannels.
			UpdateInfoPannel();
			if (m_Initialized)
			{
				UpdateAllInfo();
			}
			// Tutorial arrows stay only on the tab of the tutorial's human player. Everywhere else
			// they are destroyed, which is why Start null-checks them.
			if (TM_TutorialManager.Instance.IsTutorialActive() && playerWithLocalId.LocalID == TM_TutorialManager.Instance.CurrentTMTutorial.HumanPlayerId)
			{
				TutorialArrow.SetActive(value: true);
				TutorialArrow2.SetActive(value: true);
			}
			else
			{
				UnityEngine.Object.Destroy(TutorialArrow.gameObject);
				UnityEngine.Object.Destroy(TutorialArrow2.gameObject);
			}
			AttachListeners();
		}
	}

	/// <summary>
	/// Reads the rating from the board data passed in, not from the tab's own board data.
	/// </summary>
	public void ForceTerraformingRate(TM_PlayerBoardData aBoardData)
	{
		SetTerraformingRating(aBoardData.TerraformingRating);
	}

	/// <summary>
	/// False for a neutral tab or an unknown player ID; otherwise true only when the player's agent
	/// is a HumanAgent.
	/// </summary>
	public bool IsHumanPlayer()
	{
		if (m_PlayerData == null)
		{
			return false;
		}
		TM_Player playerWithLocalId = m_CurrentGame.GameInfo.GetPlayerWithLocalId(m_PlayerData.PlayerLocalID);
		if (playerWithLocalId == null)
		{
			return false;
		}
		return playerWithLocalId.Agent is HumanAgent;
	}

	public bool IsCurrentPlayer()
	{
		if (m_PlayerData == null)
		{
			return false;
		}
		return m_PlayerData.PlayerLocalID == m_CurrentGame.GameInfo.CurrentPlayerLocalId;
	}

	private bool IsGameOnline()
	{
		return m_CurrentGame.GameInfo.IsOnline;
	}

	/// <summary>
	/// Clears the panels first, then picks the identifier. Online with time left on the current
	/// player's clock, the player identifier shows the clock text. For the local human it shows
	/// "You" in the current player's highlight color. Otherwise the normal identifier is shown.
	/// </summary>
	public void UpdateInfoPannel()
	{
		if (m_PlayerData == null)
		{
			return;
		}
		HidePannels();
		// This clock belongs to whoever has the turn, not necessarily to this tab's player.
		GameClock clock = m_CurrentGame.GameInfo.CurrentPlayer.Clock;
		bool flag = BoardDataUtils.IsLocalHumanPlayer(m_PlayerData);
		if (IsGameOnline() && clock != null && clock.remaining > 0L)
		{
			PlayerTabIdentifier.gameObject.SetActive(value: true);
			NormalTabIdentifier.gameObject.SetActive(value: false);
			CurrentIdentifierTab = PlayerTabIdentifier;
			UpdatePlayerTabText();
			YouText.color = Color.white;
		}
		else if (flag)
		{
			PlayerTabIdentifier.gameObject.SetActive(value: true);
			NormalTabIdentifier.gameObject.SetActive(value: false);
			CurrentIdentifierTab = PlayerTabIdentifier;
			YouText.text = LocalizedYouText;
			YouText.color = m_GameDataSet.ColorBank.GetPlayerColorDefinition(m_CurrentGame.GameInfo.CurrentPlayer.PlayerColor).HighlightColor;
		}
		else
		{
			PlayerTabIdentifier.gameObject.SetActive(value: false);
			NormalTabIdentifier.gameObject.SetActive(value: true);
			CurrentIdentifierTab = NormalTabIdentifier;
		}
		// The local human's tab always gets its secondary panel back after HidePannels.
		if (flag)
		{
			m_PanelSecondaryInfos.SetActive(value: true);
			StartCoroutine(DelayedShowArrowContainer());
		}
	}

	public EPlayerTabStatus GetStatus()
	{
		return _currentStatus;
	}

	/// <summary>
	/// Turns off the playing effects first, so only the Playing case switches them on again. None
	/// calls UpdateInfoPannel, which also resets the status to None. ConversionPhase leaves the
	/// end-turn button as it is.
	/// </summary>
	public void SetStatus(EPlayerTabStatus aStatus)
	{
		_currentStatus = aStatus;
		EffectsAnimator.gameObject.SetActive(value: false);
		if (PlayingTextEffect != null)
		{
			PlayingTextEffect.enabled = false;
		}
		switch (aStatus)
		{
		case EPlayerTabStatus.ProductionPhase:
			ShowStatusText(LocalizationInterface.GetLocalizedText("Board/tab_productionphase"));
			EndTurnPanel.HideEndTurnButton();
			break;
		case EPlayerTabStatus.Ready:
			ShowStatusText(LocalizationInterface.GetLocalizedText("Board/tab_ready"));
			EndTurnPanel.HideEndTurnButton();
			break;
		case EPlayerTabStatus.Playing:
			ShowPlayingStatus();
			break;
		case EPlayerTabStatus.Passed:
			SetPassedImage();
			break;
		case EPlayerTabStatus.ConversionPhase:
			ShowStatusText(LocalizationInterface.GetLocalizedText("Board/tab_conversionphase"));
			break;
		case EPlayerTabStatus.ConversionDone:
			SetLastPlantConversionDone();
			break;
		case EPlayerTabStatus.None:
			UpdateInfoPannel();
			break;
		}
	}

	/// <summary>
	/// Acts only for opponents. Offline, it prefixes the action counter, e.g. "Action 1/2
	/// Playing"; online, only the playing text follows the two spaces.
	/// </summary>
	public void ShowPlayingStatus()
	{
		if (!m_Player.IsOpponent())
		{
			return;
		}
		StringBuilder stringBuilder = new StringBuilder();
		if (!IsGameOnline())
		{
			string tabActionText = GetTabActionText(m_CurrentGame.GameInfo.CurrentPlayer.NbActionsLeft, m_GameDataSet.MaxNbActionPerTurn);
			stringBuilder.Append(tabActionText);
		}
		stringBuilder.Append("  ");
		stringBuilder.Append(LocalizationInterface.GetLocalizedText("Board/tab_playing"));
		ShowStatusText(stringBuilder.ToString());
		EndTurnPanel.HideEndTurnButton();
		if (PlayingTextEffect != null)
		{
			// Animates the final status text just set by ShowStatusText.
			PlayingTextEffect.StartAnimation(m_StatusText.text, aReset: true);
		}
		EffectsAnimator.gameObject.SetActive(value: true);
	}

	public void ShowStatusText(string aText)
	{
		// Keeps the label's current color.
		ShowStatusText(aText, m_StatusText.color);
	}

	public void ShowStatusText(string aText, Color aColor)
	{
		m_StatusText.gameObject.SetActive(value: true);
		m_StatusText.text = aText;
		m_StatusText.color = aColor;
		m_PanelSecondaryInfos.SetActive(value: true);
		// The arrow container appears a frame later, through DelayedShowArrowContainer.
		StartCoroutine(DelayedShowArrowContainer());
	}

	public void DisableStatusText()
	{
		m_StatusText.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Does nothing on a neutral tab; otherwise it resets the status to None and hides every info
	/// panel and playing effect.
	/// </summary>
	public void HidePannels()
	{
		if (m_PlayerData != null)
		{
			_currentStatus = EPlayerTabStatus.None;
			PanelPrimaryInfos.SetActive(value: false);
			m_ArrowContainer.SetActive(value: false);
			m_PanelSecondaryInfos.SetActive(value: false);
			PassedImage.gameObject.SetActive(value: false);
			EffectsAnimator.gameObject.SetActive(value: false);
			if (PlayingTextEffect != null)
			{
				PlayingTextEffect.enabled = false;
			}
		}
	}

	public void UpdateAllInfo()
	{
		if (m_PlayerData != null)
		{
			// Once set, Initialize calls this again itself.
			m_Initialized = true;
			SetCorporationImage(m_PlayerData.Corporation);
			PlayerTabIdentifier.SetColors(m_PlayerData.PlayerColor);
			NormalTabIdentifier.SetColors(m_PlayerData.PlayerColor);
			PassedImage.color = m_GameDataSet.ColorBank.GetPlayerColorDefinition(m_PlayerData.PlayerColor).MainColor;
		}
	}

	private void SetCorporationImage(ECorporationType aCorporationType)
	{
		// A corporation of None leaves the current sprite in place.
		if (aCorporationType != ECorporationType.None)
		{
			TM_CorporationDataInfo dataInfoByCorporationType = m_GameDataSet.CorporationDataSet.GetDataInfoByCorporationType(aCorporationType);
			CorporationImage.sprite = dataInfoByCorporationType.PlayerTabIcon;
		}
	}

	private void SetTerraformingRating(int aTerraformingRating)
	{
		TerraformingRatingText.text = aTerraformingRating.ToString();
	}

	/// <summary>
	/// With aUpdate false the panels stay hidden and the identifier is not re-chosen.
	/// </summary>
	public void ResetPlayerTab(bool aUpdate = true)
	{
		HidePlayerTurnIndicator();
		HidePannels();
		ResetColors();
		if (aUpdate)
		{
			UpdateInfoPannel();
		}
		EndTurnPanel.HideEndTurnButton();
	}

	/// <summary>
	/// Swaps the info panels for the resource controller, filled for this tab's player.
	/// </summary>
	public void ShowResourcePanel(List<EResourceType> aResourceList)
	{
		if (m_PlayerData != null)
		{
			PanelPrimaryInfos.SetActive(value: false);
			m_ArrowContainer.SetActive(value: false);
			m_PanelSecondaryInfos.SetActive(value: false);
			PlayerTabResourceController.gameObject.SetActive(value: true);
			PlayerTabResourceController.SetResources(aResourceList, m_PlayerData.PlayerLocalID);
		}
	}

	public void HideResourcePanel()
	{
		PlayerTabResourceController.gameObject.SetActive(value: false);
		// Saved because UpdateInfoPannel goes through HidePannels and resets the status to None;
		// SetStatus then restores it.
		EPlayerTabStatus status = _currentStatus;
		UpdateInfoPannel();
		SetStatus(status);
	}

	/// <summary>
	/// Marks the player as passed and greys both identifiers. Offline, a non-local player falls
	/// back to the normal identifier.
	/// </summary>
	private void SetPassedImage()
	{
		PassedImage.gameObject.SetActive(value: true);
		m_PanelSecondaryInfos.SetActive(value: true);
		StartCoroutine(DelayedShowArrowContainer());
		EndTurnPanel.HideEndTurnButton();
		if (BoardDataUtils.IsLocalHumanPlayer(m_PlayerData))
		{
			YouText.text = LocalizedYouText;
		}
		else if (!IsGameOnline())
		{
			PlayerTabIdentifier.gameObject.SetActive(value: false);
			NormalTabIdentifier.gameObject.SetActive(value: true);
		}
		PlayerTabIdentifier.SetDisabled();
		NormalTabIdentifier.SetDisabled();
		ShowStatusText(LocalizationInterface.GetLocalizedText("Board/tab_passed"), Color.gray);
		EndTurnPanel.HideEndTurnButton();
		GameFlow gameFlow = m_CurrentGame.GameFlow;
		// When the current player is an AI and no game is being reloaded, the flow pauses while a
		// callout announces the pass. The callout's completion callback resumes it, so the two
		// calls stay paired.
		if (!gameFlow.IsReloadingGame && m_CurrentGame.GameInfo.CurrentPlayer.Agent is TM_AIAgent)
		{
			// The color name comes from the game data's board entry for this tab's player ID.
			EPlayerColor playerColor = m_CurrentGame.GameData.GetPlayerBoardData(m_PlayerData.PlayerLocalID).PlayerColor;
			string localizedName = m_GameDataSet.ColorBank.GetPlayerColorDefinition(playerColor).GetLocalizedName(false);
			string text = string.Format(LocalizationInterface.GetLocalizedText("GameMessage/OpponentPass"), localizedName);
			gameFlow.Pause();
			m_CurrentGame.HUD.Callout.Show(text, true, 1f, playerColor, delegate
			{
				gameFlow.Resume(false);
			}, string.Empty);
		}
	}

	/// <summary>
	/// Like the passed state but with no callout. Any non-local player goes back to the normal
	/// identifier, online or not.
	/// </summary>
	private void SetLastPlantConversionDone()
	{
		m_PanelSecondaryInfos.SetActive(value: true);
		StartCoroutine(DelayedShowArrowContainer());
		PassedImage.gameObject.SetActive(value: true);
		if (BoardDataUtils.IsLocalHumanPlayer(m_PlayerData))
		{
			YouText.text = LocalizedYouText;
		}
		else
		{
			PlayerTabIdentifier.gameObject.SetActive(value: false);
			NormalTabIdentifier.gameObject.SetActive(value: true);
		}
		PlayerTabIdentifier.SetDisabled();
		NormalTabIdentifier.SetDisabled();
		ShowStatusText(LocalizationInterface.GetLocalizedText("Board/tab_conversiondone"), Color.gray);
	}

	public void ResetColors()
	{
		if (m_PlayerData != null)
		{
			PlayerTabIdentifier.SetColors(m_PlayerData.PlayerColor);
			NormalTabIdentifier.SetColors(m_PlayerData.PlayerColor);
			m_StatusText.color = Color.white;
		}
	}

	public void ShowPlayerTurnIndicator()
	{
		// Offline human players switch to the player identifier. The highlight then goes on
		// whichever identifier is current.
		if (!IsGameOnline() && IsHumanPlayer())
		{
			PlayerTabIdentifier.gameObject.SetActive(value: true);
			NormalTabIdentifier.gameObject.SetActive(value: false);
			CurrentIdentifierTab = PlayerTabIdentifier;
		}
		CurrentIdentifierTab.SetHighlight(true);
	}

	public void HidePlayerTurnIndicator()
	{
		// Switches back to the normal identifier only for offline hot-seat play with more than one
		// human. With a single human, that player's identifier stays.
		if (!IsGameOnline() && IsHumanPlayer() && m_CurrentGame.GameInfo.GetPlayerCountHuman() > 1)
		{
			PlayerTabIdentifier.gameObject.SetActive(value: false);
			NormalTabIdentifier.gameObject.SetActive(value: true);
			CurrentIdentifierTab = NormalTabIdentifier;
		}
		CurrentIdentifierTab.SetHighlight(false);
	}

	/// <summary>
	/// Ignored on a neutral tab and during production, player order, initialization and player
	/// setup. Otherwise it closes any open card screens, moves the highlight to this tab and loads
	/// this player into the tray.
	/// </summary>
	public void OnClickIdentifierPannel()
	{
		if (m_PlayerData == null)
		{
			return;
		}
		EStateMachine currentPhase = m_CurrentGame.GameFlow.CurrentPhase;
		if (currentPhase == EStateMachine.Production || currentPhase == EStateMachine.PlayerOrder || currentPhase == EStateMachine.Initialization || currentPhase == EStateMachine.PlayerSetup)
		{
			return;
		}
		if (MonoSingleton<ScreenManager>.Instance.IsScreenShown(EScreen.ViewPlayerCardsScreen))
		{
			ViewPlayerCardsScreen viewPlayerCardsScreen = MonoSingleton<ScreenManager>.Instance.GetScreen(EScreen.ViewPlayerCardsScreen) as ViewPlayerCardsScreen;
			viewPlayerCardsScreen.HideScreen();
		}
		if (MonoSingleton<ScreenManager>.Instance.IsScreenShown(EScreen.ExpandPlayerCardsScreen))
		{
			ExpandPlayerCardsScreen expandPlayerCardsScreen = MonoSingleton<ScreenManager>.Instance.GetScreen(EScreen.ExpandPlayerCardsScreen) as ExpandPlayerCardsScreen;
			expandPlayerCardsScreen.HideScreen();
		}
		m_CurrentGame.HUD.PlayerTabs.UnhighlightAllPlayerTabs();
		m_CurrentGame.HUD.PlayerTray.Initialize(m_PlayerData.PlayerLocalID);
		m_CurrentGame.HUD.PlayerTray.GetComponent<Animator>().SetTrigger("Switch");
		SetHighlight(aIsHighlighted: true);
		AudioInterface.PlaySound("SFX_MENU_CONFIRM", 1f, 0f, 0f, null);
	}

	public void SetHighlight(bool aIsHighlighted)
	{
		CurrentIdentifierTab.SetHighlight(aIsHighlighted);
	}

	public void ShowPrimaryInfoPannel(List<EResourceType> ressources, int quantity)
	{
		if (m_PlayerData != null)
		{
			PanelPrimaryInfos.SetActive(value: true);
			// Adds one prefab per resource under the container, each showing this player's bank
			// entry for that resource.
			for (int i = 0; i < ressources.Count; i++)
			{
				GameObject obj = UnityEngine.Object.Instantiate(TabRessourcePrefab, TabRessourceContainer);
				TM_PlayerProductionResourceData playerProductionResourceData = m_CurrentGame.GameData.GetPlayerBoardData(m_PlayerData.PlayerLocalID).ResourceBank[ressources[i]];
				obj.GetComponent<HUD_TabRessource>().Init((TM_PlayerResourceData)playerProductionResourceData);
			}
			ShowPrimaryInfoQuantity(quantity);
		}
	}

	/// <summary>
	/// Has no neutral-tab check, so board data must be set before calling it.
	/// </summary>
	public void ShowPrimaryInfoPannel(List<ETagType> tags, int quantity)
	{
		PanelPrimaryInfos.SetActive(value: true);
		for (int i = 0; i < tags.Count; i++)
		{
			GameObject obj = UnityEngine.Object.Instantiate(TabRessourcePrefab, TabRessourceContainer);
			int tagQuantity = m_CurrentGame.GameData.GetPlayerBoardData(m_PlayerData.PlayerLocalID).TagBank.GetTagQuantity(tags[i]);
			obj.GetComponent<HUD_TabRessource>().Init(tags[i], tagQuantity);
		}
		ShowPrimaryInfoQuantity(quantity);
	}

	/// <summary>
	/// A quantity of 0 leaves the label blank; 3 shows "3".
	/// </summary>
	private void ShowPrimaryInfoQuantity(int quantity)
	{
		if (quantity == 0)
		{
			PrimaryInfoQuantity.text = string.Empty;
		}
		else
		{
			PrimaryInfoQuantity.text = quantity.ToString();
		}
	}

	/// <summary>
	/// Waits one frame before showing the arrow container.
	/// </summary>
	private IEnumerator DelayedShowArrowContainer()
	{
		yield return null;
		m_ArrowContainer.SetActive(value: true);
	}

	/// <summary>
	/// Pulse and particles start at once, the rating text changes at 0.4 s, and aCallback runs at
	/// 0.9 s.
	/// </summary>
	public void TriggerAnimation(int TerraformingRatingValue, Action aCallback)
	{
		TerraformingRatingAnimator.SetTrigger("Pulse");
		TerraformingRatingParticleSystem.GetComponent<ParticleSystem>().Play();
		DOTween.Sequence().AppendInterval(0.4f).AppendCallback(delegate
		{
			SetTerraformingRating(TerraformingRatingValue);
		})
			.AppendInterval(0.5f)
			.AppendCallback(delegate
			{
				if (aCallback != null)
				{
					aCallback();
				}
			});
	}

	/// <summary>
	/// The trigger fires only when the caller plays the returned sequence.
	/// </summary>
	public Sequence GetGlowOpenSequence()
	{
		return DOTween.Sequence().AppendCallback(delegate
		{
			TerraformingRatingAnimator.SetTrigger("Open");
		});
	}

	public Sequence GetGlowCloseSequence()
	{
		return DOTween.Sequence().AppendCallback(delegate
		{
			TerraformingRatingAnimator.SetTrigger("Close");
		});
	}

	public void HighlightTerraformingRating(bool aHighlight)
	{
		m_ImgHighlightGain.enabled = aHighlight;
	}

	private void AttachListeners()
	{
		// A tab without a player subscribes to nothing.
		if (!(m_Player == null))
		{
			TM_NordadexManager.Instance.ServerConnection.OnPlayerReadyMessageReceived += OnPlayerReadyMessageReceived;
		}
	}

	private void DetachListeners()
	{
		// Skipped when the NordadexManager singleton is not instantiated.
		if (MonoSingleton<NordadexManager>.IsInstantiated)
		{
			TM_NordadexManager.Instance.ServerConnection.OnPlayerReadyMessageReceived -= OnPlayerReadyMessageReceived;
		}
	}

	private void OnPlayerReadyMessageReceived(PlayerReadyMessage aPlayerReadyMessage)
	{
		// Only a message for this tab's player sets it to Ready.
		if (aPlayerReadyMessage.PlayerLocalID == m_Player.LocalID)
		{
			SetStatus(EPlayerTabStatus.Ready);
		}
	}

	/// <summary>
	/// Opponents are shown as Playing. For the local player it shows the end-turn button with the
	/// actions left, hides the status line in solo games and otherwise shows the action counter,
	/// then refreshes the identifier.
	/// </summary>
	public void HandleActionRequest()
	{
		if (m_Player.IsOpponent())
		{
			SetStatus(EPlayerTabStatus.Playing);
			return;
		}
		EndTurnPanel.ShowEndTurnButton();
		EndTurnPanel.SetButtonText(m_Player.NbActionsLeft);
		if (m_CurrentGame.GameInfo.IsSoloModeGame())
		{
			DisableStatusText();
		}
		else
		{
			string tabActionText = GetTabActionText(m_Player.NbActionsLeft, m_GameDataSet.MaxNbActionPerTurn);
			ShowStatusText(tabActionText);
		}
		UpdateInfoPannel();
	}

	public void HandleFinalPlantConversionRequest()
	{
		SetStatus(EPlayerTabStatus.ConversionPhase);
		if (m_Player.IsOpponent())
		{
			EndTurnPanel.HideEndTurnButton();
		}
		else
		{
			EndTurnPanel.ShowEndTurnButton();
		}
	}

	public void HandleNextActionPlayer()
	{
		// Only online opponents are marked as Playing here.
		if (IsGameOnline() && m_Player.IsOpponent())
		{
			SetStatus(EPlayerTabStatus.Playing);
		}
	}

	public void HandleEndTurnAction(EEndTurnType aEndTurnType)
	{
		switch (aEndTurnType)
		{
		case EEndTurnType.Pass:
			SetStatus(EPlayerTabStatus.Passed);
			break;
		// Other end-turn types leave the tab unchanged.
		case EEndTurnType.EndTurn:
			SetStatus(EPlayerTabStatus.None);
			HidePannels();
			break;
		}
	}

	private static string GetTabActionText(int aNbActionsLeft, int aMaxNbActionPerTurn)
	{
		if (aNbActionsLeft <= 0)
		{
			return LocalizationInterface.GetLocalizedText("Board/tab_nomoreaction");
		}
		// Turns the actions left into a 1-based counter. With a maximum of 2, 2 left gives "1/2"
		// and 1 left gives "2/2"; 0 or less gives the no-more-actions text.
		int aValue = aMaxNbActionPerTurn - aNbActionsLeft + 1;
		return string.Format(LocalizationInterface.GetLocalizedText("Board/tab_action"), aValue, aMaxNbActionPerTurn);
	}
}
