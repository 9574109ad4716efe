/*
 * Builds and drives the in-game HUD: it instantiates the HUD widget prefabs under their
 * containers, then shows, hides and updates them as the game moves through phases and player
 * inputs. InitInfo stores the game and data set and builds every widget, and Start subscribes to
 * static phase, input-request and event-handling hooks, so InitInfo must run before Start. Those
 * hooks funnel into ChangePlayer, which tracks the displayed player and their tab and refreshes
 * the tray. Show and hide requests use each element's "Open" animator bool through two
 * dictionaries filled at the end of InitInfo. A black overlay is layered by reordering siblings.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class HUDScreen : BaseScreen
{
    /// <summary>
    /// Static, so any listener hears clicks from every instance; OnBlackOverlayClicked raises it
    /// only when something is subscribed.
    /// </summary>
    public static event Action BlackOverlayClicked;

    [Header("References")]

    [SerializeField]
    private CanvasGroup m_CanvasGroup = null;

    [Header("Aspect Ratio")]
    [SerializeField]
    private CanvasScaler m_HUDCanvasScaler = null;
    /// <summary>
    /// Above this width/height ratio Start widens the canvas reference resolution; at or below it
    /// InitializeTopActionButtons shrinks the top buttons instead.
    /// </summary>
    public const float MAX_MOBILE_SCREEN_RATIO = 1.777f; // 16:9 presizely
    /// <summary>
    /// Reference height used by Start when it rebuilds the canvas reference resolution for wider
    /// screens.
    /// </summary>
    private const float DEFAULT_SCREEN_HEIGHT = 900;
    /// <summary>
    /// Lower bound of the top-button scale formula: at this ratio the buttons are drawn at 0.75
    /// scale.
    /// </summary>
    private const float ASPECT_RATIO_4_3 = 1.333f;

    [Header("Overlay")]
    [SerializeField]
    private Image m_BlackOverlay = null;

    /// <summary>
    /// Returns the mobile map whatever the platform, so every Initialize method below takes its
    /// prefabs from m_MobileHUDElementMap.
    /// </summary>
    public HUD_ElementDataSet CurrentPlatformHUDElementMap { get { return m_MobileHUDElementMap; } }

    [Header("HUD Elements by Platform")]
    [SerializeField]
    private HUD_ElementDataSet m_PCHUDElementMap = null;
    [SerializeField]
    private HUD_ElementDataSet m_MobileHUDElementMap = null;

    [Header("Global Parameters")]
    [SerializeField]
    private RectTransform m_GlobalParametersContainer = null;
    public HUD_GlobalParameters GlobalParameters { get; private set; }

    [Header("Top Action Buttons")]
    [SerializeField]
    private RectTransform m_TopActionButtonsContainer = null;
    public HUD_TopActionButtons TopActionButtons { get; private set; }

    [Header("Player Tabs")]
    [SerializeField]
    private RectTransform m_PlayerTabsContainer = null;
    public HUD_PlayerTabs PlayerTabs { get; private set; }
    /// <summary>
    /// Set only by ChangePlayer; EnableFunctionalities, OnActionStart and the request handlers
    /// dereference it without a null check, so ChangePlayer must have switched to a player first.
    /// </summary>
    public HUD_PlayerTab CurrentPlayerTab { get; private set; }

    [Header("Player Tray")]
    [SerializeField]
    private RectTransform m_PlayerTrayContainerParent = null;

    [SerializeField]
    private RectTransform m_PlayerTrayContainer = null;
    public HUD_PlayerTray PlayerTray { get; private set; }

    [Header("Check Game State Toggle")]
    [SerializeField]
    private RectTransform m_CheckGameStateToggleContainer = null;
    public HUD_CheckGameStateToggle CheckGameStateToggle { get; private set; }

    [Header("Callouts")]
    [SerializeField]
    private HUD_Callout m_Callout = null;
    public HUD_Callout Callout { get { return m_Callout; } }
    
    [Header("Player Log")]
    [SerializeField]
    private RectTransform m_PlayerLogDescriptionContainer = null;
    public HUD_PlayerLogDescription PlayerLogDescription { get; private set; }

    [Header("Card Hologram")]
    [SerializeField]
    private ParticleSystemColorPicker m_HologramBeamColorPicker = null;
    [SerializeField]
    private GameObject m_HologramBeam = null;
    /// <summary>
    /// Set to true by InitInfo and afterwards mirrors the last value passed to
    /// EnableFunctionalities.
    /// </summary>
    public bool HasFunctionalitiesEnabled { get; private set; }

    public GameOptionScreen GameOptions { get; private set; }

    public HUDScreenManager HUDScreenManager { get; private set; } 
    /// <summary>
    /// Filled only by InitializeHudElementsDictionary with five keys; Callouts is never a key, so
    /// indexing with it throws.
    /// </summary>
    private Dictionary<EHudScreenElements, GameObject> m_HudElements = new Dictionary<EHudScreenElements, GameObject>();
    /// <summary>
    /// Holds only the elements whose container has an Animator in its children; the others are
    /// skipped by ShowHudElement.
    /// </summary>
    private Dictionary<EHudScreenElements, Animator> m_HudElementsAnimator = new Dictionary<EHudScreenElements, Animator>();
    /// <summary>
    /// Starts at 0 and changes only inside ChangePlayer.
    /// </summary>
    public int DisplayedPlayerLocalId { get; private set; }
    private TM_Game m_CurrentGame;
    private TM_GameDataSet m_GameDataSet;

    public HUDScreen() { }

    protected override void Awake()
    {
        // Runs before InitInfo and Start, so HUDScreenManager exists before any widget is built.
        base.Awake();

        // Instiating the HUD screen manager.
        HUDScreenManager = new HUDScreenManager();
    }

    public void Start()
    {
        // Getting the aspect ratio of the screen and adjusting the canvas scaler accordingly for mobile devices.
        float aspectRatio = (float)(Screen.width) / Screen.height;
        if (aspectRatio > MAX_MOBILE_SCREEN_RATIO)
        {
            // For that 2.370 ratio the reference becomes about 2133 by 900, so the height stays at
            // 900 and extra width is added.
            m_HUDCanvasScaler.referenceResolution = new Vector2(DEFAULT_SCREEN_HEIGHT * aspectRatio, DEFAULT_SCREEN_HEIGHT);
        }
        // Subscribes to m_CurrentGame.GameData, which is null until InitInfo has run.
        AttachListeners();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The static events would otherwise keep calling this destroyed screen.
        DetachListeners();
        // Closing the option screen if it is still opened when quitting the game 
        if (ScreenManager.IsInstantiated)
        {
            ScreenManager.Instance.HideScreenIfShowed(EScreen.OptionScreen);
        }
    }

    public override void InitInfo(object aInitInfo = null)
    {
        base.InitInfo(aInitInfo);
        // Cast with as, so any other type leaves this null and the next line throws.
        HUDScreenInitInfo hudScreenInitInfo = aInitInfo as HUDScreenInitInfo;

        m_CurrentGame = hudScreenInitInfo.Game;
        m_GameDataSet = hudScreenInitInfo.GameDataSet;

        HasFunctionalitiesEnabled = true;

        // On the first call m_HudElements is still empty, so this only disables the overlay and
        // moves it to the last sibling slot.
        ShowBlackOverlay(false);
        // The Initialize calls only instantiate widgets; the dictionaries that ShowHudElement and
        // ShowBlackOverlay read are filled last, once every container exists.
        InitializePlayerTray();
        InitializeHamburgerButton();
        InitializeGlobalParameters(hudScreenInitInfo.GameDataSet);
        InitializeTopActionButtons();
        InitializePlayerTabs(m_CurrentGame, hudScreenInitInfo.GameDataSet);
        InitializeCheckGameStateToggle();
        InstantiatePlayerLogElements();
        InitializeHudElementsDictionary();
        // Must follow the dictionary fill, since it walks m_HudElements.
        InitializeHudElementAnimatorReferences();
    }

    private void InitializeHudElementsDictionary()
    {
        // Indexer assignment overwrites, so calling InitInfo again replaces the entries instead of
        // throwing on duplicates.
        m_HudElements[EHudScreenElements.ActionButtons] = m_TopActionButtonsContainer.gameObject;
        m_HudElements[EHudScreenElements.GlobalParameters] = m_GlobalParametersContainer.gameObject;
        m_HudElements[EHudScreenElements.PlayerTabs] = m_PlayerTabsContainer.gameObject;
        m_HudElements[EHudScreenElements.PlayerTray] = m_PlayerTrayContainerParent.gameObject;
        m_HudElements[EHudScreenElements.CheckGameStateToggle] = m_CheckGameStateToggleContainer.gameObject;
    }

    private void InitializeHudElementAnimatorReferences()
    {
        foreach (KeyValuePair<EHudScreenElements, GameObject> hudElementGo in m_HudElements)
        {
            // Takes the first Animator found on the container or its descendants.
            Animator animator = hudElementGo.Value.GetComponentInChildren<Animator>();
            if (null == animator)
            {
                continue;
            }

            m_HudElementsAnimator[hudElementGo.Key] = animator;
        }
    }

    private void InitializeHamburgerButton()
    {
        // The option screen is shown here and kept as GameOptions; OnStashApplied later reaches
        // its player log through it.
        GameOptions = ScreenManager.Instance.ShowScreen(EScreen.GameOptionScreen) as GameOptionScreen;
    }

    private void InitializeGlobalParameters(TM_GameDataSet aGameDataSet)
    {
        HUD_GlobalParameters globalParametersPrefab = CurrentPlatformHUDElementMap.GlobalParametersPrefab;

        GlobalParameters = Instantiate(globalParametersPrefab, m_GlobalParametersContainer);
        GlobalParameters.Initialize(aGameDataSet);
    }

    private void InitializeTopActionButtons()
    {
        HUD_TopActionButtons topActionButtonsPrefab = CurrentPlatformHUDElementMap.TopActionButtonsPrefab;

        TopActionButtons = Instantiate(topActionButtonsPrefab, m_TopActionButtonsContainer);
        // Award and milestone buttons start hidden; OnStashApplied calls UpdateAwardsAndMilestones
        // on this widget later.
        TopActionButtons.HideAwardsAndMilestoneButtons();
        
        // The ratio is read again here because this method is called from InitInfo, independently
        // of Start's computation.
        float aspectRatio = (float)(Screen.width) / Screen.height;
        if (aspectRatio <= MAX_MOBILE_SCREEN_RATIO)
        {
            // Scales linearly from 0.75 at 4:3 to 1.0 at 16:9: at 1.333 the fraction is 0, and at
            // 1.777 it is 0.444 / 0.444 = 1. Ratios below 4:3 fall under 0.75.
            m_TopActionButtonsContainer.GetComponent<RectTransform>().localScale = Vector3.one * (0.75f + 0.25f * ((aspectRatio - ASPECT_RATIO_4_3) / 0.444f));
        }
    }

    private void InstantiatePlayerLogElements()
    {
        HUD_PlayerLogDescription playerLogDescriptionPrefab = CurrentPlatformHUDElementMap.PlayerLogDescriptionPrefab;

        PlayerLogDescription = Instantiate(playerLogDescriptionPrefab, m_PlayerLogDescriptionContainer);
    }

    private void InitializePlayerTabs(TM_Game aGame, TM_GameDataSet aGameDataSet)
    {
        HUD_PlayerTabs playerTabsPrefab = CurrentPlatformHUDElementMap.PlayerTabsPrefab;

        // Instantiate and initialize the tabs with the players
        PlayerTabs = Instantiate(playerTabsPrefab, m_PlayerTabsContainer);
        HUD_PlayerTab playerTabPrefab = CurrentPlatformHUDElementMap.PlayerTabPrefab;

        // The tab container receives this screen and the single-tab prefab, so it builds one tab
        // per player itself.
        PlayerTabsInitInfo tabsInitInfo = new PlayerTabsInitInfo { Game = aGame, GameDataSet = aGameDataSet, HUDScreen = this, PlayerTabPrefab = playerTabPrefab };
        PlayerTabs.Initialize(tabsInitInfo);
    }

    private void InitializePlayerTray()
    {
        HUD_PlayerTray playerTrayPrefab = CurrentPlatformHUDElementMap.PlayerTrayPrefab;
        PlayerTray = Instantiate(playerTrayPrefab, m_PlayerTrayContainer);
    }

    private void InitializeCheckGameStateToggle()
    {
        HUD_CheckGameStateToggle aChackGameStateTogglePrefab = CurrentPlatformHUDElementMap.CheckGameStateTogglePrefab;
        CheckGameStateToggle = Instantiate(aChackGameStateTogglePrefab, m_CheckGameStateToggleContainer);
    }

    /// <summary>
    /// Each entry goes through ShowHudElement, so duplicates just set the same animator bool twice.
    /// </summary>
    public void ShowSpecificHudElements(List<EHudScreenElements> aHudElementsToShow)
    {
        for (int i = 0; i < aHudElementsToShow.Count; ++i)
        {
            ShowHudElement(aHudElementsToShow[i], true);
        }
    }

    public void HideSpecificHudElements(List<EHudScreenElements> aHudElementsToHide)
    {
        for (int i = 0; i < aHudElementsToHide.Count; ++i)
        {
            ShowHudElement(aHudElementsToHide[i], false);
        }
    }

    /// <summary>
    /// Callouts toggles the GameObject directly, PlayerTabs drives each tab's own animator, and
    /// every other key uses the animator cached for its container.
    /// </summary>
    public void ShowHudElement(EHudScreenElements aHudElementToShow, bool aShow)
    {
        switch (aHudElementToShow)
        {
            case EHudScreenElements.Callouts:
                Callout.gameObject.SetActive(aShow);
                break;

            case EHudScreenElements.PlayerTabs:
                // PlayerTabs is also a key in m_HudElements, but this case comes first, so its
                // container animator is never used here.
                foreach (HUD_PlayerTab playerTab in PlayerTabs.m_PlayerTabs.Values)
                {
                    playerTab.Animator.SetBool("Open", aShow);
                }
                break;

            default:
                Animator hudElementAnimator;
                // Elements whose container had no Animator are silently ignored.
                if (m_HudElementsAnimator.TryGetValue(aHudElementToShow, out hudElementAnimator))
                {
                    hudElementAnimator.SetBool("Open", aShow);
                }
                break;
		}
    }

    /// <summary>
    /// When the id differs, the old tab drops a Playing status back to None and loses its turn
    /// indicator, the new tab gains it, and both card screens are closed. The tray is reinitialised
    /// even when the id is unchanged.
    /// </summary>
    public void ChangePlayer(int aPlayerLocalId)
    {
        // Because the field starts at 0, a first call with id 0 skips this block and leaves
        // CurrentPlayerTab unset.
        if (DisplayedPlayerLocalId != aPlayerLocalId)
        {
            if (null != CurrentPlayerTab)
            {
                if(CurrentPlayerTab.GetStatus() == HUD_PlayerTab.EPlayerTabStatus.Playing)
                {
                    CurrentPlayerTab.SetStatus(HUD_PlayerTab.EPlayerTabStatus.None);
                }
                CurrentPlayerTab.HidePlayerTurnIndicator();
            }
            DisplayedPlayerLocalId = aPlayerLocalId;
            // The tab comes from PlayerTabs, which was built in InitInfo for the game's players.
            CurrentPlayerTab = PlayerTabs.GetHudPlayer(DisplayedPlayerLocalId);
            CurrentPlayerTab.ShowPlayerTurnIndicator();

            HideCardScreens(EScreen.ExpandPlayerCardsScreen);
            HideCardScreens(EScreen.ViewPlayerCardsScreen);
        }
        // Runs on every call, including repeats for the same player, so the tray always reflects
        // aPlayerLocalId.
        PlayerTray.Initialize(aPlayerLocalId);

    }

    /// <summary>
    /// Pauses the game flow while the callout is shown and resumes it from the callout's completion
    /// callback, so game events wait until the turn message is dismissed.
    /// </summary>
    private void DisplayTurnStartCallout(int aPlayerLocalId)
    {
        GameFlow gameFlow = m_CurrentGame.GameFlow;
        EStateMachine currentPhase = gameFlow.CurrentPhase;

        // Do not display turn start callout during the setup and the research phase and
        // when reloading a paused game.
        if (gameFlow.IsReloadingGame ||
            currentPhase == EStateMachine.PlayerSetup ||
            currentPhase == EStateMachine.Research ||
            currentPhase == EStateMachine.DraftResearch)
        {
            return;
        }

        string soundName;
        string calloutText;
        TM_Player player = m_CurrentGame.GameInfo.GetPlayerWithLocalId(aPlayerLocalId);
        EPlayerColor playerColor = m_CurrentGame.GameData.GetPlayerBoardData(aPlayerLocalId).PlayerColor;

        // Different messages are displayed for the local player and for opponents.
        if (player.IsOpponent())
        {
            // Only opponents get their colour's localised name inserted into the message.
            string colorName = m_GameDataSet.ColorBank.GetPlayerColorDefinition(playerColor).GetLocalizedName();

            soundName = "SFX_OTHER_PLAYER_TURN";
            calloutText = string.Format(LocalizationInterface.GetLocalizedText("GameMessage/PlayerOtherTurn"), colorName);
        }
        else
        {
            soundName = "SFX_PLAYER_TURN";
            calloutText = LocalizationInterface.GetLocalizedText("GameMessage/PlayerTurn");
        }
        
        // Pausing before Show ensures the resume callback always has a matching pause.
        gameFlow.Pause();
        Callout.Show(calloutText, true, 1f, playerColor, () => gameFlow.Resume(), soundName);
    }

    /// <summary>
    /// Toggles the top buttons, the tray and the current tab's end-turn button together. The
    /// end-turn button is shown only when enabling for a human player and hidden in every other
    /// case.
    /// </summary>
    public void EnableFunctionalities(bool aValue, bool aHideAllElements = false)
    {
        HasFunctionalitiesEnabled = aValue;

        // Enabling/disabling the buttons that have no functionalities/command oriented.
        TopActionButtons.EnableButtons(aValue);

        PlayerTray.EnableFunctionalities(aValue);
        if(aValue && CurrentPlayerTab.IsHumanPlayer())
        {
            CurrentPlayerTab.EndTurnPanel.ShowEndTurnButton();
        }
        else
        {
            CurrentPlayerTab.EndTurnPanel.HideEndTurnButton();
        }

        // With aHideAllElements the three widgets are activated or deactivated to match aValue, so
        // passing true with aValue true shows them again.
        if (aHideAllElements)
        {
            GlobalParameters.gameObject.SetActive(aValue);
            PlayerTabs.gameObject.SetActive(aValue);
            TopActionButtons.gameObject.SetActive(aValue);
        }
    }

    /// <summary>
    /// Moves the overlay to the last sibling slot, then moves each allowed element after it in list
    /// order, so they end up drawn above it. Sibling order is per parent, so this only layers
    /// elements that share the overlay's parent. The overlay is reordered even when it is being
    /// hidden.
    /// </summary>
    public void ShowBlackOverlay(bool aShow, List<EHudScreenElements> aElementsAllowedAboveOverlay = null)
    {
        if (aElementsAllowedAboveOverlay == null)
        {
            // If no list is given, every HUD element goes above the overlay.
            aElementsAllowedAboveOverlay = m_HudElements.Keys.ToList();
        }
        
        m_BlackOverlay.enabled = aShow;
        m_BlackOverlay.transform.SetAsLastSibling();
        
        for (int i = 0; i < aElementsAllowedAboveOverlay.Count; ++i)
        {
            // Uses the indexer, so an element that is not a key, such as Callouts, throws.
            m_HudElements[aElementsAllowedAboveOverlay[i]].transform.SetAsLastSibling();
        }
    }

    /// <summary>
    /// Reads back the layering done by ShowBlackOverlay by comparing sibling indices with the
    /// overlay's; the result can be passed back to ShowBlackOverlay to restore the same layering.
    /// </summary>
    public List<EHudScreenElements> GetHUDElementsAboveOverlay()
    {
        List<EHudScreenElements> huds = new List<EHudScreenElements>(m_HudElements.Count);
        int overlayIndex = m_BlackOverlay.transform.GetSiblingIndex();
        foreach (EHudScreenElements type in m_HudElements.Keys)
        {
            var hudIndex = m_HudElements[type].transform.GetSiblingIndex();
            if (hudIndex > overlayIndex)
            {
                huds.Add(type);
            }
        }
        return huds;
    }

    public void ShowHologramBeam(bool aShow)
    {
        m_HologramBeam.SetActive(aShow);
    }

    public void SetHologramBeam(Color aColor)
    {
        m_HologramBeamColorPicker.particleColor = aColor;
    }

    /// <summary>
    /// Closes a screen by sending it the same back action a user would trigger; it does nothing if
    /// the manager returns no screen.
    /// </summary>
    public void HideCardScreens(EScreen eScreen)
    {
        var screen = ScreenManager.Instance.GetScreen(eScreen);
        if (screen != null)
        {
            screen.OnBackButtonClick();
        }
    }

    public bool IsOverlayObject(GameObject aGameObject)
    {
        return m_BlackOverlay.gameObject == aGameObject;
    }

    public bool IsOverlayEnabled()
    {
        return m_BlackOverlay.enabled;
    }
    
    /// <summary>
    /// Looks the card up in the card data set and highlights what its actions would change.
    /// </summary>
    public void ShowAffectedHUDElements(int aCardID, bool aShow)
    {
        TM_CardData card = m_GameDataSet.CardDataSet.GetCardById(aCardID);
        ShowAffectedHUDElements(card.Actions, aShow);
    }

    /// <summary>
    /// Walks the action list and recurses into the resulting actions of spend-for actions, so
    /// nested global parameter increases are highlighted too. Other action types are ignored.
    /// </summary>
    public void ShowAffectedHUDElements(List<TM_CardAction> aCardActions, bool aShow)
    {
        for (int i = 0; i < aCardActions.Count; ++i)
        {
            switch (aCardActions[i].ActionType)
            {
                case ECardAction.SpendForAction:
                    // Cast with as, so an action whose type field says SpendForAction but whose
                    // class differs would yield null here.
                    SpendForResourceAction sprProperty = aCardActions[i] as SpendForResourceAction;
                    ShowAffectedHUDElements(sprProperty.ResultingActions, aShow);
                    break;
                case ECardAction.IncreaseGlobalParameter:
                    IncreaseGlobalParameterAction igprProperty = aCardActions[i] as IncreaseGlobalParameterAction;
                    ShowAffectedGlobalParams(igprProperty.GlobalResourceType, aShow);
                    break;
                default: break;
            }
        }
    }

    /// <summary>
    /// For oxygen and temperature the gain highlight is forced off when the value already equals
    /// its maximum, even if aShow is true. The ocean counter ignores both the maximum and aAmount.
    /// </summary>
    public void ShowAffectedGlobalParams(EGlobalParameter aGlobalParameter, bool aShow, int aAmount = 0)
    {
        switch (aGlobalParameter)
        {
            case EGlobalParameter.OxygenLevel:
                bool isOxygenAtMaxValue = m_CurrentGame.GameData.OxygenLevel.Value == m_CurrentGame.GameData.OxygenLevel.MaxValue;
                GlobalParameters.OxygenBar.ShowGainHighlight(aShow && !isOxygenAtMaxValue, aAmount);
                break;

            case EGlobalParameter.TemperatureLevel:
                bool isTemperatureAtMaxValue = m_CurrentGame.GameData.TemperatureLevel.Value == m_CurrentGame.GameData.TemperatureLevel.MaxValue;
                GlobalParameters.TemperatureBar.ShowGainHighlight(aShow && !isTemperatureAtMaxValue, aAmount);
                break;

            case EGlobalParameter.OceanLevel:
                GlobalParameters.OceanTileCounter.ShowHighlight(aShow);
                break;

            default: break;
        }
    }

    /// <summary>
    /// Highlights a global parameter whose requirement is not met; unlike the gain highlight, no
    /// maximum check applies.
    /// </summary>
    public void ShowMissingGlobalParams(EGlobalParameter aGlobalParameter, bool aShow)
    {
        switch (aGlobalParameter)
        {
            case EGlobalParameter.OxygenLevel:
                GlobalParameters.OxygenBar.ShowMissingParamHighlight(aShow);
                break;

            case EGlobalParameter.TemperatureLevel:
                GlobalParameters.TemperatureBar.ShowMissingParamHighlight(aShow);
                break;

            case EGlobalParameter.OceanLevel:
                GlobalParameters.OceanTileCounter.ShowMissingRequirementHighlight(aShow);
                break;

            default: break;
        }
    }


    public void OnBlackOverlayClicked()
    {
        if (null != BlackOverlayClicked)
        {
            BlackOverlayClicked();
        }
    }

    #region Options Handling

    /// <summary>
    /// Returns true after only opening a confirmation popup; the game quits only from the Yes
    /// callback.
    /// </summary>
    public override bool OnBackButtonClick()
    {
        GenericPopupInfo info = new GenericPopupInfo();
        info.YesButtonCallback = () =>
        {
            // Logs the match and table stop events with the reason "quit" and the local rank
            // before quitting, while the game data is still reachable.
            MonoSingleton<TM_AmplitudeManager>.Instance.LogMatchStopEvent("quit", m_CurrentGame.ScoreManager.GetMyRank());
            MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent("quit");
            // false passes a non-forfeit quit to the game.
            QuitGame(false);
        };


        GenericPopup.Show(EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText("Popup/LeaveGameConfirm"), info);

        return true;
    }

    private void QuitGame(bool aIsForfeit)
    {
		m_CurrentGame.QuitGame(aIsForfeit);
    }

    #endregion


    #region Attach Events To Current Game

    /// <summary>
    /// Every subscription here is mirrored in DetachListeners; an added handler needs both lines.
    /// </summary>
    private void AttachListeners()
    {
        TM_Phase.PhaseStart += OnPhaseStart;
        TM_Phase.PhaseEnd += OnPhaseEnd;

        RequestInputState<GameActionEvent>.InputRequested += OnActionRequested;
        // Draft, starting-card and research-selection requests share one handler; game actions and
        // final plant conversion use wrappers that also notify the current tab.
        RequestInputState<DraftCardEvent>.InputRequested += OnInputRequested;
        RequestInputState<StartingCardEvent>.InputRequested += OnInputRequested;
        RequestInputState<SelectResearchCardsEvent>.InputRequested += OnInputRequested;

        RequestInputState<FinalPlantConversionEvent>.InputRequested += OnFinalPlantConversionRequested;

        RequestInputState<GameActionEvent>.PlayerInputSent += OnActionSent;
        RequestInputState<StartingCardEvent>.PlayerInputSent += OnStartingCardSent;
        RequestInputState<SelectResearchCardsEvent>.PlayerInputSent += OnSelectCardsSent;

        RequestInputState<FinalPlantConversionEvent>.PlayerInputSent += OnFinalPlantConversionSent;

        HandleEventState<GameActionEvent>.StartHandlingGameStateEvent += OnStartHandlingEvent;

        HandleEventState<FinalPlantConversionEvent>.StartHandlingGameStateEvent += OnStartHandlingEvent;

        HandleEventState<StartingCorporationEvent>.GameStateEventHandled += OnStartingCorporationEventHandled;
        HandleEventState<StartingCardEvent>.GameStateEventHandled += OnStartingCardEventHandled;
        HandleEventState<GameActionEvent>.GameStateEventHandled += OnGameActionEventHandled;
        HandleEventState<PlayerChange>.GameStateEventHandled += OnPlayerChangeHandled;

        HandleEventState<FinalPlantConversionEvent>.GameStateEventHandled += OnFinalPlantConversionHandled;

        ApplyStashedGameDataState.StashedGameDataApplied += OnStashApplied;

        // The only instance subscription; it needs m_CurrentGame, which InitInfo sets.
        m_CurrentGame.GameData.OnGenerationLevelChanged += OnGenerationLevelChanged;
    }

    private void DetachListeners()
    {

        TM_Phase.PhaseStart -= OnPhaseStart;
        TM_Phase.PhaseEnd -= OnPhaseEnd;

        RequestInputState<GameActionEvent>.InputRequested -= OnActionRequested;
        RequestInputState<DraftCardEvent>.InputRequested -= OnInputRequested;
        RequestInputState<StartingCardEvent>.InputRequested -= OnInputRequested;
        RequestInputState<SelectResearchCardsEvent>.InputRequested -= OnInputRequested;

        RequestInputState<FinalPlantConversionEvent>.InputRequested -= OnFinalPlantConversionRequested;

        RequestInputState<GameActionEvent>.PlayerInputSent -= OnActionSent;
        RequestInputState<StartingCardEvent>.PlayerInputSent -= OnStartingCardSent;
        RequestInputState<SelectResearchCardsEvent>.PlayerInputSent -= OnSelectCardsSent;

        RequestInputState<FinalPlantConversionEvent>.PlayerInputSent -= OnFinalPlantConversionSent;

        HandleEventState<GameActionEvent>.StartHandlingGameStateEvent -= OnStartHandlingEvent;

        HandleEventState<FinalPlantConversionEvent>.StartHandlingGameStateEvent -= OnStartHandlingEvent;

        HandleEventState<StartingCorporationEvent>.GameStateEventHandled -= OnStartingCorporationEventHandled;
        HandleEventState<StartingCardEvent>.GameStateEventHandled -= OnStartingCardEventHandled;
        HandleEventState<GameActionEvent>.GameStateEventHandled -= OnGameActionEventHandled;
        HandleEventState<PlayerChange>.GameStateEventHandled -= OnPlayerChangeHandled;

        HandleEventState<FinalPlantConversionEvent>.GameStateEventHandled -= OnFinalPlantConversionHandled;

        ApplyStashedGameDataState.StashedGameDataApplied -= OnStashApplied;

        // The null check covers destruction before InitInfo set the game.
        if (null != m_CurrentGame && null != m_CurrentGame.GameData)
        {
            m_CurrentGame.GameData.OnGenerationLevelChanged -= OnGenerationLevelChanged;
        }
    }

    #endregion

    #region Event Management

    /// <summary>
    /// Dispatches phase starts by state machine id; Research and Draft share a handler, and other
    /// ids are ignored.
    /// </summary>
    private void OnPhaseStart(TM_Phase aStartingPhase)
    {
        switch (aStartingPhase.StateMachineID)
        {
            case EStateMachine.PlayerSetup:
                OnPlayerSetupStart();
                break;
            case EStateMachine.Action:
                OnActionStart();
                break;
            case EStateMachine.Research:
			case EStateMachine.Draft:
				OnDraftOrResearchStart();
                break;
			case EStateMachine.FinalPlantConversion:
				OnFinalPlantConversionStart();
				break;
            default: break;
        }
    }

    private void OnPlayerSetupStart()
    {
        // Only show the player tabs at the launch of the setup.
        ShowSpecificHudElements(new List<EHudScreenElements> { EHudScreenElements.PlayerTabs });
    }

    private void OnActionStart()
    {
        // Opens every HUD element with an entry in m_HudElements.
        ShowSpecificHudElements(m_HudElements.Keys.ToList());
        TopActionButtons.EnableButtons(true);
        // Resets all tabs before ChangePlayer so only the current player ends up marked Playing.
        PlayerTabs.ResetAllPlayerTabs(false);

        TM_GameInfo gameInfo = m_CurrentGame.GameInfo;
        ChangePlayer(gameInfo.CurrentPlayerLocalId);

        // Needs CurrentPlayerTab, which ChangePlayer just set.
        EnableFunctionalities(true, false);
        CurrentPlayerTab.SetStatus(HUD_PlayerTab.EPlayerTabStatus.Playing);
    }
        
    private void OnDraftOrResearchStart()
    {
        ShowSpecificHudElements(m_HudElements.Keys.ToList());
        TopActionButtons.EnableButtons(true);

        HideCardScreens(EScreen.ExpandPlayerCardsScreen);
        HideCardScreens(EScreen.ViewPlayerCardsScreen);
    }

    private void OnResearchStart()
    {
        OnDraftOrResearchStart();
    }

    private void OnFinalPlantConversionStart()
    {
        // Only the action buttons and global parameters close; tabs and tray stay open for the
        // conversion step.
        HideSpecificHudElements(new List<EHudScreenElements> { EHudScreenElements.ActionButtons, EHudScreenElements.GlobalParameters });
        EnableFunctionalities(false, false);
    }

    /// <summary>
    /// Ending setup or any research or draft sub-phase clears any pending callouts and hides the
    /// shown one, such as the waiting-for-players label.
    /// </summary>
    private void OnPhaseEnd(TM_Phase aEndingPhase)
    {
        switch (aEndingPhase.StateMachineID)
        {
            case EStateMachine.PlayerSetup:
            case EStateMachine.Research:
            case EStateMachine.DraftResearch:
            case EStateMachine.SubDraftResearch:
				Callout.ClearPending();
				Callout.Hide();
				break;
            case EStateMachine.Action:
                OnActionEnd();
                break;
            default: break;
        }
    }

    private void OnActionEnd()
    {
        TopActionButtons.EnableButtons(false);
    }

    /// <summary>
    /// Switches the HUD to the player being asked for input and refreshes the tray for them.
    /// </summary>
    private void OnInputRequested(InputRequestedArgs aArgs)
    {
        ChangePlayer(aArgs.PlayerID);

        PlayerTray.RefreshAllDisplay();
    }

    private void OnActionRequested(InputRequestedArgs aArgs)
    {
        OnInputRequested(aArgs);
        // Runs after OnInputRequested so it acts on the newly selected tab.
        CurrentPlayerTab.HandleActionRequest();
    }

    private void OnFinalPlantConversionRequested(InputRequestedArgs aArgs)
    {
        OnInputRequested(aArgs);
        CurrentPlayerTab.HandleFinalPlantConversionRequest();
    }

    private void OnActionSent(GameActionEvent aInput)
    {
        // Re-enables the controls, then hides the sending player's end-turn button, overriding the
        // show that EnableFunctionalities may have just done.
        EnableFunctionalities(true, false);

        HUD_PlayerTab playerTab = PlayerTabs.GetHudPlayer(aInput.PlayerLocalID);
        playerTab.EndTurnPanel.HideEndTurnButton();
    }

    private void OnFinalPlantConversionSent(FinalPlantConversionEvent aInput)
    {
        HUD_PlayerTab playerTab = PlayerTabs.GetHudPlayer(aInput.PlayerLocalID);
        playerTab.EndTurnPanel.HideEndTurnButton();

		// Clears pending callouts and the shown one after this player's conversion is sent.
		Callout.ClearPending();
		Callout.Hide();
	}

    private void OnStartingCardSent(StartingCardEvent aInput)
    {
        TM_GameInfo gameInfo = m_CurrentGame.GameInfo;

        // In pass-and-play every HUD element is closed once a player submits their starting cards.
        if (gameInfo.IsPassAndPlayGame())
        {
            HideSpecificHudElements(m_HudElements.Keys.ToList());
        }
        // Display the waiting for players label if the game is online, and the player is
        // not the last one to end his setup phase.
        else if (gameInfo.IsOnline)
        {
            EndPlayerSetupPhaseCondition condition = m_CurrentGame.GetCondition<EndPlayerSetupPhaseCondition>();
            // The waiting label appears only while the end-of-setup condition is still unmet, so
            // the last player to finish does not see it.
            if (false == condition.IsSatisfied())
            {
                DisplayWaitingForPlayers();
            }
        }
    }

    private void OnSelectCardsSent(SelectResearchCardsEvent aInput)
    {
        TM_GameInfo gameInfo = m_CurrentGame.GameInfo;
        GameFlow gameFlow = m_CurrentGame.GameFlow;

        PlayerTabs.GetHudPlayer(aInput.PlayerLocalID).SetStatus(HUD_PlayerTab.EPlayerTabStatus.Ready);

        // Display the waiting for players label if the game is online, the player is not the
        // last one to end his research phase and this research phase is not the initial one.
        if (gameInfo.IsOnline && gameFlow.CurrentPhase != EStateMachine.PlayerSetup)
        {
            EndResearchPhaseCondition condition = m_CurrentGame.GetCondition<EndResearchPhaseCondition>();
            if (false == condition.IsSatisfied())
            {
                DisplayWaitingForPlayers();
            }
        }
    }

    private void DisplayWaitingForPlayers()
    {
        // false is passed as the second argument, unlike the turn callout, which passes true.
        Callout.Show(LocalizationInterface.GetLocalizedText("GameMessage/WaitingForPlayers"), false);
    }

    private void OnStartHandlingEvent(IEvent aEvent)
    {
        ChangePlayer(aEvent.PlayerLocalID);
    }

    private void OnStartingCorporationEventHandled(StartingCorporationEvent aEvent)
    {
        TM_Player player = m_CurrentGame.GameInfo.GetPlayerWithLocalId(aEvent.PlayerLocalID);
        // Only the local player's corporation switches the HUD to them and opens the tray; every
        // player's tab is updated below.
        if (!player.IsOpponent())
        {
            ChangePlayer(aEvent.PlayerLocalID);
            ShowSpecificHudElements(new List<EHudScreenElements> { EHudScreenElements.PlayerTray });
        }

        // Only a corporation id equal to 5 triggers an extra MegaCredit tray animation, using the
        // player's production quantity for both amounts.
        if (aEvent.Corporation == 5)
        {
            TM_PlayerBoardData playerBoardData = m_CurrentGame.GameData.GetPlayerBoardData(aEvent.PlayerLocalID);
            TM_PlayerProductionResourceData data = playerBoardData.ResourceBank[EResourceType.MegaCredit];
            PlayerTray.TriggerResourceAnimation(EResourceType.MegaCredit, true, data.ProductionQuantity, data.ProductionQuantity);
        }

        PlayerTabs.UpdatePlayer(aEvent.PlayerLocalID);
    }

    private void OnStartingCardEventHandled(StartingCardEvent aEvent)
    {
        PlayerTabs.UpdatePlayer(aEvent.PlayerLocalID);
    }

    private void OnGameActionEventHandled(GameActionEvent aEvent)
    {
        // Only end-turn actions update the tab; the int from the event is cast to the end-turn
        // enum.
        if (aEvent.ActionType == (int)EActionType.EndTurn)
        {
            HUD_PlayerTab playerTab = PlayerTabs.GetHudPlayer(aEvent.PlayerLocalID);
            playerTab.HandleEndTurnAction((EEndTurnType)aEvent.TurnEndType);
        }
    }

    private void OnPlayerChangeHandled(PlayerChange aEvent)
    {
        // ChangePlayer runs first so the callout and tab updates act on the new player.
        ChangePlayer(aEvent.PlayerLocalID);
        DisplayTurnStartCallout(aEvent.PlayerLocalID);

        HUD_PlayerTab playerTab = PlayerTabs.GetHudPlayer(aEvent.PlayerLocalID);
        // During the action phase the tab handles being the next action player; during final
        // conversion it is marked as converting, and other phases leave it unchanged.
        switch (m_CurrentGame.GameFlow.CurrentPhase)
        {
            case EStateMachine.Action:
                playerTab.HandleNextActionPlayer();
                break;
            case EStateMachine.FinalPlantConversion:
                playerTab.SetStatus(HUD_PlayerTab.EPlayerTabStatus.ConversionPhase);
                break;
            default: break;
        }
    }

    private void OnFinalPlantConversionHandled(FinalPlantConversionEvent aEvent)
    {
        HUD_PlayerTab playerTab = PlayerTabs.GetHudPlayer(aEvent.PlayerLocalID);
        playerTab.SetStatus(HUD_PlayerTab.EPlayerTabStatus.ConversionDone);
    }

    /// <summary>
    /// Resyncs the HUD from a stashed game data snapshot: the three global parameter widgets get
    /// its values with false as the second argument, tabs get forced terraforming rates, and the
    /// awards, milestones and player log are refreshed.
    /// </summary>
    private void OnStashApplied(StashGameDataService.StashedGameData aStash)
    {
        GlobalParameters.OxygenBar.SetLevel(aStash.GameData.OxygenLevel.Value, false);
        GlobalParameters.TemperatureBar.SetLevel(aStash.GameData.TemperatureLevel.Value, false);
        GlobalParameters.OceanTileCounter.SetCounter(aStash.GameData.OceanLevel.Value, false);

        PlayerTabs.ForceTerraformingRate(aStash.GameData.PlayerBoardData);

        TopActionButtons.UpdateAwardsAndMilestones();

        GameOptions.PlayerLoggerMenu.UpdateLoggerEventsForReplay();
    }

    private void OnGenerationLevelChanged(int aGenerationLevel)
    {
        // Called through the game data event subscribed in AttachListeners, with the new
        // generation number.
        GlobalParameters.GenerationLevelCounter.SetCounter(aGenerationLevel);
    }

    #endregion
}
