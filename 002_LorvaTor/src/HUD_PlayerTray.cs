#region

using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Action = System.Action;
using LorvaTor;
using LorvaTor.ScreenModule;
using LorvaTor.Audio;
using LorvaTor.Localization;

#endregion

/// <summary>
/// Behaviour script to handle the player tray in the HUD.
///
/// This tray is the upper right panel, it is also known as 'PlayerBoard'.
/// </summary>
public class HUD_PlayerTray : MonoBehaviour
{
    #region Attributes

    /// <summary>
    /// It contains the information of the player.
    /// </summary>
    public TM_PlayerBoardData m_PlayerData { get; private set; }

    /// <summary>
    /// The player Name Debug Field.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI PlayerNameDebug;

    [Header("Resources")]

    /// <summary>
    /// Every resources available in the player tray.
    /// </summary>
    [SerializeField]
    private List<HUD_PlayerTabResource> Resources;

    [Header("Conversion")]
    /// <summary>
    /// Button that enable Plant Conversion.
    /// </summary>
    [SerializeField]
    private CanvasGroup PlantConversion;

    [SerializeField]
    private GameObject PlantResourceTooltip;

    /// <summary>
    /// Button that enable Heat Conversion.
    /// </summary>
    [SerializeField]
    private CanvasGroup HeatConversion;

    [SerializeField]
    private GameObject HeatResourceTooltip;

    [Header("Hand")]

    /// <summary>
    /// GameObject that contains Card Hand Image and their text.
    /// </summary>
    [SerializeField]
    private GameObject CardHand;

    /// <summary>
    /// The number of card that the player has in his hand.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI NumbHandCardTxt;

    /// <summary>
    /// Hangcard Tooltip Object.
    /// </summary>
    [SerializeField]
    private GameObject CardHandTooltip;

    /// <summary>
    /// The animator of the HandCard holder.
    /// </summary>
    [SerializeField]
    private Animator m_CardAnimator;

    /// <summary>
    /// Name of gain trigger.
    /// </summary>
    [SerializeField]
    private string m_CardGainAnimTrigger;

    /// <summary>
    /// Name of loss trigger.
    /// </summary>
    [SerializeField]
    private string m_CardLossAnimTrigger;

    /// <summary>
    /// The text that shows the amount gained.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_TxtCardGainAmount;

    [SerializeField]
    private GameObject m_ImgFeedbackIcon;

    [Header("Used Cards")]

    /// <summary>
    /// Used Cards object that can show the "played cards pile"
    /// </summary>
    [SerializeField]
    private GameObject m_UsedCards;

    [Header("Corporation")]

    /// <summary>
    /// Bitmap of the corporation.
    /// </summary>
    [SerializeField]
    private Image CorporationImage;

    /// <summary>
    /// Text of the corporation.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI CorporationName;

    /// <summary>
    /// Corporation button. Opens the Corporation Details popup
    /// </summary>
    [SerializeField]
    private Button CorporationButton;

    [Header("Assets")]

    /// <summary>
    /// Color Images that will follow the player color scheme.
    /// </summary>
    [SerializeField]
    private List<Image> ColorChangingImages;

    /// <summary>
    /// Color Highlight Images that will follow the player color scheme.
    /// </summary>
    [SerializeField]
    private List<Image> ColorHighlightImages;

    [SerializeField]
    private Image ArrowColor;

    [SerializeField]
    private GameObject AnimatedArowContainer;

    [Header("Toggle Popup Buttons")]

    /// <summary>
    /// Top action buttons. It will be assign when the Player Tray is instantiated.
    /// </summary>
    [SerializeField]
    private List<HUD_TogglePopupButton> TogglePopupButtons;

    [Header("Card Stats")]

    /// <summary>
    /// Text showing the total number of card resources.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI NumberofCardResources;

    /// <summary>
    /// Text showing the total number of tags.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI NumberOfCardTagsText;

    /// <summary>
    /// Text showing the total number of blue card actions.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI NumberOfCardActionsText;

    /// <summary>
    /// Text showing the total number of blue card effects.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI NumberOfCardEffectsText;

    private int m_InitialCardEffects;

    [Header("Card Stat Highlight")]

    /// <summary>
    /// Image used to highlight Card Resources when they are gained.
    /// </summary>
    [SerializeField]
    private Image CardResourcesGain;

    /// <summary>
    /// Image used to highlight Card Actions when they are gained.
    /// </summary>
    [SerializeField]
    private Image CardActionsGain;

    /// <summary>
    /// Image used to highlight Card Effects when they are gained.
    /// </summary>
    [SerializeField]
    private Image CardEffectsGain;

    /// <summary>
    /// Image used to highlight victory points when gained.
    /// </summary>
    [SerializeField]
    private Image VictoryPointsGain;

    /// <summary>
    /// Image used to highlight victory points when lost.
    /// </summary>
    [SerializeField]
    private Image VictoryPointsLoss;

    [Header("Card Stat Missing Requirements")]

    /// <summary>
    /// Animator used to highlight Tags.
    /// </summary>
    [SerializeField]
    private Animator CardTagsMissingReqAnimator;

    [Header("Victory Points")]
    /// <summary>
    /// Text showing the total number of victory points.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI NumberOfVictoryPointsText;

    /// <summary>
    /// VictoryPoints UI mask Animator.
    /// </summary>
    [SerializeField]
    private Animator VictoryPointsAnimator;

    /// <summary>
    /// VictoryPoins VFX Object.
    /// </summary>
    [SerializeField]
    private GameObject VictoryPointsParticleSystem;

    [Header("Animations")]

    [SerializeField]
    private Animator HandCardAnimator;

    [SerializeField]
    private TextMeshProUGUI HandCardText;

    [SerializeField]
    private Animator m_ResourcesInventoryAnimator;

    [SerializeField]
    private Animator m_ResourcesGainGlowAnimator;

    /// <summary>
    /// The text that shows the amount animating on the resources inventory.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_TxtResourcesInventoryAnimAmount;

    private readonly List<EResourceType> m_HandledConversionTypes = new List<EResourceType>
    {
        EResourceType.Plant,
        EResourceType.Heat
    };

    #endregion

    #region Flow Methods

    /// <summary>
    /// First function called once the script is loaded, before Start().
    /// </summary>
    public void Awake()
    {
        // Both conversion buttons start hidden and non-interactive until CheckConversionButton
        // finds the conversion playable.
        this.PlantConversion.interactable = false;
        this.PlantConversion.alpha = 0.0f;
        this.HeatConversion.interactable = false;
        this.HeatConversion.alpha = 0.0f;
        // No corporation effects are counted until OnCorporationSet runs.
        this.m_InitialCardEffects = 0;

        this.PlayerNameDebug.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Removes all listeners attached to it
        this.DetachListeners();
    }
    #endregion

    #region Methods

    public void Initialize(int aPlayerLocalId)
    {
        // Removes all listener before start to listen to others player
        // (given the only difference of player 1 is the player local ID)
        this.DetachListeners();

        // m_PlayerData must be set before SetTrayColor and AttachListeners, which both read it.
        this.m_PlayerData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerLocalId);
        this.SetTrayColor();

        TM_Player player = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(aPlayerLocalId);
        TM_PlayerBoardData playerData = GameManager.Instance.Game.GameData.GetPlayerBoardData(this.m_PlayerData.PlayerLocalID);

        // Setting default init value for when people joins a lobby in the middle of a game (when player data can be overrided with info from the server)
        this.OnCorporationSet(aPlayerLocalId, playerData.Corporation);

        ViewPlayerCardsScreen usedCardScreen = ScreenManager.Instance.GetScreen(EScreen.ViewPlayerCardsScreen) as ViewPlayerCardsScreen;

        // Only refreshed when the card view screen is already in a defined state; the local player
        // sees their own used cards state, anyone else the other-player state.
        if (usedCardScreen != null && (usedCardScreen.State != EViewCardsScreenState.Undefined))
        {
             // This refresh the UsedCard screen if there is a popup while refreshing (i.e. refreshing from a replay)
            EViewCardsScreenState screenState = (this.m_PlayerData.PlayerLocalID == GameManager.Instance.Game.GameInfo.GetMyPlayerLocalId()) ? EViewCardsScreenState.ViewPlayerUsedCards : EViewCardsScreenState.ViewOpponentUsedCards;
            usedCardScreen.InitInfo(new object[] { this.m_PlayerData.PlayerLocalID, screenState, this.m_PlayerData.UsedCards });
        }

        // Subscriptions are added last, after the new player data and the current display are in
        // place.
        this.AttachListeners();
    }

    /// <summary>
    /// RefreshAllDisplay the values of the player tray.
    /// </summary>
    public void RefreshAllDisplay()
    {
        // Nothing is drawn until a corporation is chosen, since the name and icon lookups need a
        // real corporation type.
        if (this.m_PlayerData == null || this.m_PlayerData.Corporation == ECorporationType.None)
        {
            return;
        }

        this.CorporationName.text = LocalizationInterface.GetLocalizedText(GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(this.m_PlayerData.Corporation).CorporationNameLocalizationId);
        this.CorporationImage.sprite = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(this.m_PlayerData.Corporation).PlayerTrayIcon;

        this.RefreshResourceDisplay();
        this.OnHandCardAmountChanged(this.m_PlayerData.PlayerLocalID, this.m_PlayerData.HandCards.Count);
        this.OnUsedCardsAmountChanged(this.m_PlayerData.UsedCards.Count);
        // Both values are computed up front; OnVictoryPointsChanged picks one depending on whether
        // this tray's player is the current player.
        this.OnVictoryPointsChanged(this.m_PlayerData.VictoryPointBank.CalculateVictoryPoints(true), this.m_PlayerData.VictoryPointBank.CalculateVictoryPoints(false));
        this.RefreshTotalTagQuantity();
        this.RefreshTotalCardResources();
        this.RefreshTotalCardActions();
    }

    private void RefreshResourceDisplay()
    {
        foreach (var tabResource in this.Resources)
        {
            TM_PlayerProductionResourceData resourceData = this.m_PlayerData.ResourceBank[tabResource.ResourceType];
            tabResource.SetProduction(resourceData.ProductionQuantity);
            tabResource.SetValue(resourceData.Quantity);
            this.CheckConversionButton(resourceData);
        }
    }

    /// <summary>
    /// Subscibe every functions to the delegate.
    /// </summary>
    private void AttachListeners()
    {
        TM_Player.PlayerStartActionPhase += this.OnPlayerStartActionPhase;
        this.m_PlayerData.ResourceBank.Plant.OnResourceChanged += this.SetResourceData;
        this.m_PlayerData.ResourceBank.Heat.OnResourceChanged += this.SetResourceData;
        this.m_PlayerData.ResourceBank.MegaCredits.OnResourceChanged += this.SetResourceData;
        this.m_PlayerData.OnHandCardsAmountChanged += this.OnHandCardAmountChanged;
        this.m_PlayerData.OnUsedCardsAmountChanged += this.OnUsedCardsAmountChanged;
        this.m_PlayerData.OnCorporationSet += this.OnCorporationSet;
        this.m_PlayerData.VictoryPointBank.OnVictoryPointsChanged += this.OnVictoryPointsChanged;
        this.m_PlayerData.TagBank.OnTagQuantityChanged += this.OnTagQuantityChanged;
        this.m_PlayerData.OnCardResourceChanged += this.OnCardResourcesChanged;
        TM_PlayerBoardData playerData = GameManager.Instance.Game.GameData.GetPlayerBoardData(this.m_PlayerData.PlayerLocalID);
        playerData.PlayerActionBank.OnAddAction += this.OnPlayerAddAction;
        GameManager.Instance.Game.GameData.TemperatureLevel.OnGlobalParameterChanged += this.OnGlobalParameterChangedHandler;
    }

    /// <summary>
    /// Removes every functions attach to the delegate
    /// </summary>
    private void DetachListeners()
    {
        // The static phase event is detached even when no player data was ever set, so a destroyed
        // tray leaves no handler on it.
        TM_Player.PlayerStartActionPhase -= this.OnPlayerStartActionPhase;
        if (this.m_PlayerData != null)
        {
            this.m_PlayerData.ResourceBank.Plant.OnResourceChanged -= this.SetResourceData;
            this.m_PlayerData.ResourceBank.Heat.OnResourceChanged -= this.SetResourceData;
            this.m_PlayerData.ResourceBank.MegaCredits.OnResourceChanged -= this.SetResourceData;
            this.m_PlayerData.OnHandCardsAmountChanged -= this.OnHandCardAmountChanged;
            this.m_PlayerData.OnUsedCardsAmountChanged -= this.OnUsedCardsAmountChanged;
            this.m_PlayerData.OnCorporationSet -= this.OnCorporationSet;
            this.m_PlayerData.VictoryPointBank.OnVictoryPointsChanged -= this.OnVictoryPointsChanged;
            this.m_PlayerData.TagBank.OnTagQuantityChanged -= this.OnTagQuantityChanged;
            this.m_PlayerData.OnCardResourceChanged -= this.OnCardResourcesChanged;
        }

        // During shutdown the GameManager or the game may already be gone; these checks keep
        // DetachListeners from throwing when called from OnDestroy.
        if (GameManager.IsInstantiated && GameManager.Instance.Game != null)
        {
            TM_GameData game = GameManager.Instance.Game.GameData;
            if (game != null)
            {
                if (this.m_PlayerData != null)
                {
                    TM_PlayerBoardData playerData = game.GetPlayerBoardData(this.m_PlayerData.PlayerLocalID);
                    playerData.PlayerActionBank.OnAddAction -= this.OnPlayerAddAction;
                }

                game.TemperatureLevel.OnGlobalParameterChanged -= this.OnGlobalParameterChangedHandler;
            }
        }
    }

    private void OnPlayerStartActionPhase(object aSender, PlayerStartActionPhaseArgs aArgs)
    {
        // The event is static and fires for every player, so only the tray showing the current
        // player reacts.
        if (aArgs.CurrentPlayer.LocalID == this.m_PlayerData.PlayerLocalID)
        {
            this.SetCardHandActive(true);
        }
    }

    private void SetResourceData(TM_PlayerResourceData aResourceData)
    {
        // Only production resources carry the data CheckConversionButton needs; any other resource
        // data is ignored here.
        if (!(aResourceData is TM_PlayerProductionResourceData))
        {
            return;
        }

        foreach (HUD_PlayerTabResource resource in this.Resources)
        {
            if (resource.ResourceType == aResourceData.ResourceType)
            {
                resource.SetValue(aResourceData.Quantity);
                this.CheckConversionButton(aResourceData as TM_PlayerProductionResourceData);
                return;
            }
        }

        // Reached only when no tab in Resources matches the changed resource type, so the whole
        // tray is redrawn instead of one tab.
        this.RefreshAllDisplay();
    }
    public void EnableFunctionalities(bool aValue)
    {
        this.HeatConversion.gameObject.SetActive(aValue);
        this.PlantConversion.gameObject.SetActive(aValue);
        this.SetCardHandActive(aValue);
        this.SetUsedCardsActive(aValue);
        this.EnableAllButtons(aValue);
        this.CorporationButton.interactable = aValue;
    }

    private void OnHandCardAmountChanged(int aPlayerLocalID, int aHandCardsAmount)
    {
        // The hand-count event carries a player ID; counts for other players are ignored.
        if (aPlayerLocalID == this.m_PlayerData.PlayerLocalID)
        {
            this.NumbHandCardTxt.text = aHandCardsAmount.ToString();
        }
    }

    public void TriggerCardAnimation(int aHandCardsGained)
    {
        // Zero plays neither trigger but still writes "0" as the shown amount.
        if (aHandCardsGained > 0)
        {
            this.m_CardAnimator.SetTrigger(this.m_CardGainAnimTrigger);
        }
        else if (aHandCardsGained < 0)
        {
            this.m_CardAnimator.SetTrigger(this.m_CardLossAnimTrigger);
        }

        this.m_TxtCardGainAmount.text = aHandCardsGained.ToString();
    }

    private void OnCorporationSet(int aPlayerLocalID, ECorporationType aCorporationType)
    {
        // None is mapped to the data entry with value 0, so a lookup always happens; the effect
        // count starts from that entry when no corporation is set.
        TM_CorporationDataInfo info = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(aCorporationType == ECorporationType.None ? 0 : aCorporationType);
        // The corporation's effects form the base that OnUsedCardsAmountChanged adds to, so this
        // must run before any used-card count is shown.
        this.m_InitialCardEffects = info.CountEffects();
        this.NumberOfCardEffectsText.text = this.m_InitialCardEffects.ToString();

        // Update the card stat displays
        this.RefreshAllDisplay();
    }

    private void OnUsedCardsAmountChanged(int aUsedCardsAmount)
    {
        // Counts blue played cards that have at least one passive effect; each card counts once,
        // whatever its number of effects. The passed amount is unused: the list itself is read.
        // Example: corporation with 1 effect plus 2 such cards shows 3.
        int usedCardsEffects = 0;
        for (int i = 0; i < this.m_PlayerData.UsedCards.Count; ++i)
        {
            TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(this.m_PlayerData.UsedCards[i]);
            if (cardData.Color == ECardColor.Blue && cardData.PassiveEffects.Count > 0)
            {
                ++usedCardsEffects;
            }
        }

        this.NumberOfCardEffectsText.text = (this.m_InitialCardEffects + usedCardsEffects).ToString();
        
        TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(this.m_PlayerData.PlayerLocalID);
        this.NumberOfCardActionsText.text = playerBoardData.PlayerActionBank.GetAllBlueCardPlayerAction().Count.ToString();
    }

    private void OnVictoryPointsChanged(int aVPIfCurrentPlayer, int aVPIfNotCurrentPlayer)
    {
        // The same bank value is computed twice with different flags; which one is shown depends
        // on whether this tray's player is taking the current turn.
        if (this.m_PlayerData.PlayerLocalID == GameManager.Instance.Game.GameInfo.CurrentPlayerLocalId)
        {
            this.NumberOfVictoryPointsText.text = aVPIfCurrentPlayer.ToString();
        }
        else
        {
            this.NumberOfVictoryPointsText.text = aVPIfNotCurrentPlayer.ToString();
        }
    }

    private void OnTagQuantityChanged()
    {
        this.RefreshTotalTagQuantity();
    }

    private void RefreshTotalTagQuantity()
    {
        this.NumberOfCardTagsText.text = this.m_PlayerData.TagBank.GetAllTagQuantities().ToString();
    }

    private void OnCardResourcesChanged(int aCardId, EResourceType aResourceType, int aCardResoures)
    {
        this.RefreshTotalCardResources();
    }

    private void RefreshTotalCardResources()
    {
        this.NumberofCardResources.text = this.m_PlayerData.GetTotalNumberOfCardResources().ToString();
    }

     private void OnPlayerAddAction(PlayerAction aPlayerAction)
    {
        if (aPlayerAction is BlueCardPlayerAction)
        {
            this.RefreshTotalCardActions();
        }
    }

    private void RefreshTotalCardActions()
    {
        TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(this.m_PlayerData.PlayerLocalID);
        this.NumberOfCardActionsText.text = playerBoardData.PlayerActionBank.GetAllBlueCardPlayerAction().Count.ToString();
    }

    /// <summary>
    /// Only Plant and Heat have conversion buttons; other types return early. The button is shown
    /// and clickable exactly when the conversion action can be played, and fully transparent
    /// otherwise.
    /// </summary>
    private void CheckConversionButton(TM_PlayerProductionResourceData aResourceData)
    {
        EResourceType resourceType = aResourceData.ResourceType;

        if (!this.m_HandledConversionTypes.Contains(resourceType))
        {
            return;
        }

        PlayerAction playerAction = this.m_PlayerData.PlayerActionBank.GetConversionPlayerAction(resourceType);

        bool resultValue = playerAction.CanPlayAction();
        CanvasGroup conversionButton = (resourceType == EResourceType.Plant) ? this.PlantConversion : this.HeatConversion;
        conversionButton.interactable = resultValue;
        conversionButton.alpha = resultValue ? 1.0f : 0.0f;
    }

    #endregion

    #region Action Methods

    public void SetTrayColor()
    {
        PlayerColorDefinition curPlayerColor = GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition(this.m_PlayerData.PlayerColor);
        foreach (Image colorChangingImage in this.ColorChangingImages)
        {
            colorChangingImage.color = curPlayerColor.MainColor;
        }

        foreach (Image colorHighlightmage in this.ColorHighlightImages)
        {
            colorHighlightmage.color = curPlayerColor.HighlightColor;
        }
    }

    public void SetLightTransferArrowActive(bool active)
    {
        this.ArrowColor.gameObject.SetActive(active);
        this.AnimatedArowContainer.SetActive(active);
    }

    public void SetCardHandActive(bool active)//The hand card info button and tooltip of the player being shown
    {
        this.CardHand.SetActive(active);
    }

    public void SetUsedCardsActive(bool aActive)
    {
        this.m_UsedCards.SetActive(aActive);
    }

    #endregion

    #region Resource UI

    public HUD_PlayerTabResource GetResource(EResourceType resourceType)
    {
        foreach (HUD_PlayerTabResource resource in this.Resources)
        {
            if (resource.ResourceType == resourceType)
            {
                return resource;
            }
        }

        return null;
    }

    public GameObject InstantiateResourceCounterOnResource(EResourceType resourceType)
    {
        // Throws if no tab of this type exists, because GetResource then returns null.
        GameObject newCounter = UnityEngine.Object.Instantiate(GameManager.Instance.DataSet.HUDAnimationDataSet.ResourceCounterPrefab, this.GetResource(resourceType).gameObject.transform);
        return newCounter;
    }

    /// <summary>
    /// Returns null when no tab matches: the result is cleared after the last tab is checked
    /// without a match, and stays null for an empty list.
    /// </summary>
    public HUD_PlayerTabResource GetPlayerTabResource(EResourceType aResourceType)
    {
        HUD_PlayerTabResource result = null;
        for (int i = 0; i < this.Resources.Count; ++i)
        {
            result = this.Resources[i];
            if (result.ResourceType == aResourceType)
            {
                break;
            }

            if (i == this.Resources.Count - 1)
            {
                result = null;
            }
        }

        return result;
    }

    #endregion

    #region Methods (Button)

    /// <summary>
    /// Enables all buttons inside the player tray if true.
    /// </summary>
    /// <param name="aActive">True will enable all buttons.</param>
    public void EnableAllButtons(bool aActive)
    {
        foreach (HUD_TogglePopupButton togglePopupButton in this.TogglePopupButtons)
        {
            togglePopupButton.EnableButton(aActive);
        }
    }

    /// <summary>
    /// Disables the selected state (color) for the button in the player tray
    /// </summary>
    /// <param name="aScreenType">The screen type</param>
    public void DisableSelectedStateForTogglePopupButton(EScreen aScreenType)
    {
        HUD_TogglePopupButton button = this.TogglePopupButtons.Find(x => x.GetScreenType() == aScreenType);

        if (button != null)
        {
            button.EnableSelectedState(false);
        }
    }

    public void DisableSelectedStateAllButtons()
    {
        foreach (HUD_TogglePopupButton togglePopupButton in this.TogglePopupButtons)
        {
            togglePopupButton.EnableSelectedState(false);
        }
    }

    /// <summary>
    /// Shows the toggle popup button.
    /// </summary>
    /// <param name="aScreenType">Screen type.</param>
    /// <returns>True is the button exists.</returns>
    public bool ShowPopup(EScreen aScreenType)
    {
        HUD_TogglePopupButton button = this.TogglePopupButtons.Find(tb => tb.GetScreenType() == aScreenType);
        if (button != null)
        {
            this.OnClick(button);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Open the good screen when a popup button get pushed on the player tray.
    /// </summary>
    /// <param name="aTogglePopupButton">Popup button pushed</param>
    public void OnClick(HUD_TogglePopupButton aTogglePopupButton)
    {
        HUDScreen hudScreen = GameManager.Instance.Game.HUD;
        HUDScreenManager screenManager = hudScreen.HUDScreenManager;
        EScreen buttonScreen = aTogglePopupButton.GetScreenType();

        // Clicking a button whose screen is already shown closes it; otherwise every other tray
        // popup is closed first so only one shows at a time.
        if (!ScreenManager.Instance.IsScreenShown(buttonScreen))
        {
            // Hide the screens of all popup buttons in the player tray
            foreach (HUD_TogglePopupButton togglePopupButton in this.TogglePopupButtons)
            {
                EScreen togglePopupButtonScreen = togglePopupButton.GetScreenType();
                if (ScreenManager.Instance.IsScreenShown(togglePopupButtonScreen))
                {
                    screenManager.HideScreen(togglePopupButtonScreen);
                    togglePopupButton.EnableSelectedState(false);
                }
            }

            // When card selection is open, the HUD elements that sit above its overlay are passed
            // along so the new popup keeps them on top; otherwise null.
            List<EHudScreenElements> elementsAboveCardSelection = ScreenManager.Instance.IsScreenShown(EScreen.CardSelectionScreen) ? hudScreen.GetHUDElementsAboveOverlay() : null;

            screenManager.ShowScreen(buttonScreen, string.Empty, this.m_PlayerData.PlayerLocalID, elementsAboveCardSelection);
            aTogglePopupButton.EnableSelectedState(true);
            this.CloseTopButtons();
        }
        else
        {
            screenManager.HideScreen(buttonScreen);
        }
    }

    /// <summary>
    /// Trigger the Resource change animation
    /// </summary>
    /// <param name="aResourceType">Event's Resource</param>
    /// <param name="aIsProd">Is Production?</param>
    /// <param name="aFinalAmount">Event's final amount of the resource (It will be estimated with the increaseQuantity)</param>
    /// <param name="aIncreaseQuantity">Increase / decrease resource quantity</param>
    /// <param name="aCallback">Callback</param>
    public void TriggerResourceAnimation(EResourceType aResourceType, bool aIsProd, int aFinalAmount, int aIncreaseQuantity, Action aCallback = null)
    {
        HUD_PlayerTabResource resourceComponent = this.GetResource(aResourceType);
        if (resourceComponent != null)
        {
            resourceComponent.TriggerResourceQuantityChangeAnimation(aIsProd, aFinalAmount, aIncreaseQuantity, aCallback);
        }
        else
        {
            // With no tab for this resource the callback still runs at once, so the caller's flow
            // is never left waiting.
            aCallback?.Invoke();
        }
    }

    public Sequence GetResourceAnimationSequence(EResourceType aResourceType, bool aIsProd, int aFinalAmount, int aIncreaseQuantity)
    {
        return this.GetResource(aResourceType).GetResourceQuantityChangeSequence(aIsProd, aFinalAmount, aIncreaseQuantity);
    }

    /// <summary>
    /// Trigger Victory Points animation
    /// </summary>
    /// <param name="aQuantity">Event's final Victory Points quantity</param>
    /// <param name="aIsIncrease">Is the Player gaining or losing points?</param>
    /// <param name="aCallback">Callback</param>
    public void TriggerVictoryPointsAnimation(int aQuantity, bool aIsIncrease, Action aCallback = null)
    {
        // The sequence is only created; the DOTween sequence plays on its own, so nothing is kept.
        Sequence animationSequence = this.GetVictoryPointsAnimationSequence(aQuantity, aIsIncrease, aCallback);
    }

    public Sequence GetVictoryPointsAnimationSequence(int aQuantity, bool aIsIncrease, Action aCallback = null)
    {
        // Read once when the sequence is built: during a reload the pulse, particles and sound are
        // skipped and both waits become zero, but the text and callback still run.
        bool isReloadingGame = GameManager.Instance.Game.GameFlow.IsReloadingGame;

        string audioId = aIsIncrease ? "SFX_INGAME_VPINCREASE" : "SFX_INGAME_VPDECREASE";

        Sequence animationSequence = DOTween.Sequence().AppendCallback(() =>
        {
            if (!isReloadingGame)
            {
                // Animation Play
                this.VictoryPointsAnimator.SetTrigger("Pulse");
                this.VictoryPointsParticleSystem.GetComponent<ParticleSystem>().Play();
            }
        }).AppendInterval(isReloadingGame ? 0.0f : ApplicationManager.FeedbackDurationScaler(0.4f))
        .AppendCallback(() =>
        {
            if (!isReloadingGame)
            {
                AudioInterface.PlaySound(audioId);
            }

            // Update Resource Amount Display
            this.NumberOfVictoryPointsText.text = aQuantity.ToString();
        }).AppendInterval(isReloadingGame ? 0.0f : ApplicationManager.FeedbackDurationScaler(0.5f))
        .AppendCallback(() =>
        {
            // Final Action
            if (aCallback != null)
            {
                aCallback();
            }
        });

        return animationSequence;
    }

    /// <summary>
    /// Apply tween to energy to heat transfer
    /// </summary>
    /// <param name="aCallback">Callback</param>
    public void TriggerEnergyToHeatSequence(Action aCallback)
    {
        this.GetEnergyToHeatSequence().AppendCallback(() =>
        {
            if (aCallback != null)
            {
                aCallback();
            }
        });
    }

    public Sequence GetEnergyToHeatSequence()
    {
        bool isReloading = GameManager.Instance.Game.GameFlow.IsReloadingGame;

        // Dataset for reference
        TM_GameDataSet dataSet = GameManager.Instance.DataSet;

        this.SetLightTransferArrowActive(true);

        HUD_PlayerTabResource energyResource = this.GetResource(EResourceType.Energy);
        HUD_PlayerTabResource heatResource = this.GetResource(EResourceType.Heat);

        // Stays at its default base value while reloading; only a live game uses the dataset's
        // pre-delay. The same delay is used before and after the transfer.
        ScaledFloat preDelay = new ScaledFloat(ApplicationManager.FeedbackDurationScaler);

        if (!isReloading)
        {
            preDelay.ChangeBaseValue(dataSet.HUDAnimationDataSet.EnergyToHeatTransferPreDelay);
        }

        // Setup a tween sequence for the transfer
        Sequence seq = DOTween.Sequence();

        return seq.AppendInterval(preDelay)
        .Append(energyResource.GetChangeResourceQuantityTickerSequence(this.m_PlayerData.ResourceBank.Energy.Quantity))
        .Join(heatResource.GetChangeResourceQuantityTickerSequence(this.m_PlayerData.ResourceBank.Heat.Quantity))
        .AppendCallback(() =>
        {
            GameManager.Instance.Game.HUD.PlayerTray.SetLightTransferArrowActive(false);
        }).AppendInterval(preDelay);
    }

    public Sequence GetReceiveHandCardsSequence(int aNumberOfCards, int aHandCardsAmount)
    {
       // Shows the size of the change, so a loss of 3 cards shows "3".
       this.HandCardText.text = Mathf.Abs(aNumberOfCards).ToString();
       bool isReloading = GameManager.Instance.Game.GameFlow.IsReloadingGame;

       Sequence seq = DOTween.Sequence();

        seq.AppendCallback(() =>
        {
            if (!isReloading)
            {
                this.SetCardHandActive(true);
                if (aNumberOfCards > 0)
                {
                    this.HandCardAnimator.SetTrigger("Gain");
                }
                else
                {
                    // On a loss the count updates at once; on a gain it updates only after the 3
                    // scaled seconds animation.
                    this.NumbHandCardTxt.text = "" + aHandCardsAmount;
                    this.HandCardAnimator.SetTrigger("Loss");
                }
            }
        });

        seq.AppendInterval(isReloading ? 0.0f : ApplicationManager.FeedbackDurationScaler(3.0f));

        seq.AppendCallback(() =>
        {
            if (!isReloading && aNumberOfCards > 0)
            {
                this.NumbHandCardTxt.text = "" + aHandCardsAmount;
            }

            // The hand display is hidden at the end even during a reload.
            this.SetCardHandActive(false);
        });

        return seq;
    }

    private void OnCompleteTween(GameObject go)
    {
        Destroy(go);
    }

    /// <summary>
    /// Opens the Player Used Cards pile screen
    /// </summary>
    public void OpenPlayerUsedCardsView()
    {
        EStateMachine gameState = GameManager.Instance.Game.GameFlow.CurrentPhase;

        // The used-cards view stays closed in replays and during the Production and PlayerOrder
        // phases.
        if (GameManager.Instance.Game.GameFlow.IsReplay || gameState == EStateMachine.Production || gameState == EStateMachine.PlayerOrder)
        {
            return;
        }

        //Prevent Tooltips from staying open after clicking the Used Cards button
        m_UsedCards.GetComponent<TooltipTrigger>().DisableTooltip(null);

        EViewCardsScreenState screenState = BoardDataUtils.IsLocalHumanPlayer(m_PlayerData) ? EViewCardsScreenState.ViewPlayerUsedCards : EViewCardsScreenState.ViewOpponentUsedCards;
        // The card view is shown before card selection is hidden, and card selection is hidden
        // with the extra flag set.
        ScreenManager.Instance.ShowScreen(EScreen.ViewPlayerCardsScreen, string.Empty, new object[] { this.m_PlayerData.PlayerLocalID, screenState, this.m_PlayerData.UsedCards });

        if (ScreenManager.Instance.IsScreenShown(EScreen.CardSelectionScreen))
        {
            GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(EScreen.CardSelectionScreen, true);
        }

        this.CloseTopButtons();
    }

    public void OpenPlayerDeckView()
    {
        m_ImgFeedbackIcon.SetActive(false);
        CardHandTooltip.SetActive(false);

        TM_Game game = GameManager.Instance.Game;
        // The hand view opens only for the local player's own tray, when an AI is not taking the
        // turn, outside replays and with a non-empty hand. The feedback icon and tooltip are
        // hidden even when it does not open.
        if (m_PlayerData.PlayerLocalID != game.GameInfo.GetMyPlayerLocalId()
            || game.GameInfo.CurrentPlayer.Agent is TM_AIAgent
            || game.GameFlow.IsReplay
            || !this.m_PlayerData.HandCards.Any())
        {
            return;
        }

        object[] screenData = { this.m_PlayerData.PlayerLocalID, EViewCardsScreenState.ViewHandCards, this.m_PlayerData.HandCards };

        if (ScreenManager.Instance.IsScreenShown(EScreen.CardSelectionScreen))
        {
            GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(EScreen.CardSelectionScreen, true);
        }

        ScreenManager.Instance.ShowScreen(EScreen.ViewPlayerCardsScreen, string.Empty, screenData);

        this.CloseTopButtons();
    }

    public void OpenPlayerCorporationView()
    {
        ViewCorporationCardScreen screen = GameManager.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.ViewCorporationCardScreen) as ViewCorporationCardScreen;

        screen.Initialize(m_PlayerData.Corporation);

        this.CloseTopButtons();
    }

    /// <summary>
    /// Called when a player opens a screen that should close the card details screen
    /// </summary>
    private void CloseTopButtons()
    {
        if (ScreenManager.Instance.IsScreenShown(EScreen.ActionPopup))
        {
            GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(EScreen.ActionPopup);
            GameManager.Instance.Game.HUD.TopActionButtons.DisableSelectedStateAllButtons();
        }
    }

    public void OnPlantConversion()
    {
        this.OnResourceConversion(EResourceType.Plant);
    }

    public void OnHeatConversion()
    {
        this.OnResourceConversion(EResourceType.Heat);
    }

    private void OnResourceConversion(EResourceType aResourceType)
    {
        HUD_PlayerTabResource playerTab = this.GetPlayerTabResource(aResourceType);

        if (null != playerTab)
        {
            playerTab.GetComponent<TooltipTrigger>().DisableTooltip(null);
        }

        TM_Game game = GameManager.Instance.Game;
        TM_GameInfo gameInfo = game.GameInfo;
        TM_Player myPlayer = gameInfo.GetMyPlayer();

        // Conversion needs a live game, the local player's turn, this tray belonging to the local
        // player and at least one action left; otherwise only the unavailable sound plays.
        if (game.GameFlow.IsReplay || !gameInfo.CurrentPlayer.IsMe() || myPlayer.LocalID != this.m_PlayerData.PlayerLocalID || myPlayer.NbActionsLeft <= 0)
        {
            AudioInterface.PlaySound("SFX_INGAME_UNAVAILABLE");
            return;
        }

        AudioInterface.PlaySound("SFX_INGAME_SELECT");

        gameInfo.CurrentPlayer.HandleSelectActionSelection(EActionType.Conversion, aResourceType);
    }

    /// <summary>
    /// Listens only to the temperature parameter; once it is at its maximum the heat conversion
    /// button is hidden and made non-interactive, and it stays so until a later resource change
    /// runs CheckConversionButton again.
    /// </summary>
    private void OnGlobalParameterChangedHandler()
    {
        /// The heat conversion become disable when the heat global parameters has been completed
        if (GameManager.Instance.Game.GameData.TemperatureLevel.HasReachedMaxValue())
        {
            this.HeatConversion.interactable = false;
            this.HeatConversion.alpha = 0.0f;
        }
    }

    #endregion

    #region HUDResourceHighlight

    public void HighlightResources(bool aHighlight, bool aIsProduction, Dictionary<EResourceType, int> aResources)
    {
        foreach (KeyValuePair<EResourceType, int> resource in aResources)
        {
            // Each key must have a tab, or GetResource returns null and this throws; a negative
            // amount marks the highlight as a loss.
            this.GetResource(resource.Key).HighlightResource(aHighlight, aIsProduction, resource.Value < 0);
        }
    }

    public void HighlightMissingRequiredResources(bool aHighlight, bool aIsProduction, Dictionary<EResourceType, int> aResources)
    {
        foreach (KeyValuePair<EResourceType, int> resource in aResources)
        {
            // Each key needs a matching tab; the amounts themselves are not used.
            this.GetResource(resource.Key).HighlightMissingRequirement(aHighlight, aIsProduction);
        }
    }

    public void HighlightCardActions(bool aHighlight)
    {
        this.CardActionsGain.enabled = aHighlight;
    }

    public void HighlightCardEffects(bool aHighlight)
    {
        this.CardEffectsGain.enabled = aHighlight;
    }

    public void HighlightCardResources(bool aHighlight)
    {
        this.CardResourcesGain.enabled = aHighlight;
    }

    public void HighlightMissingTags(bool aHighlight)
    {
        string openCloseTrigger = aHighlight ? "Open" : "Close";
        this.CardTagsMissingReqAnimator.SetTrigger(openCloseTrigger);
    }

    public void HighlightVictoryPoints(bool aHighlight, int aAmount)
    {
        // To show how the victory points have changed
        if (aAmount > 0)
        {
            this.VictoryPointsGain.enabled = aHighlight;
        }
        else
        {
            this.VictoryPointsLoss.enabled = aHighlight;
        }
    }

    public void AnimateGainCardResource(EResourceType eResourceType, int aQuantity)
    {
        //Update txt to amount gained, Trigger card resource gain animation and a glow animation
        this.m_TxtResourcesInventoryAnimAmount.text = aQuantity.ToString();
        // The animator needs a trigger named "Gain_" plus the enum name for every resource type
        // passed in.
        this.m_ResourcesInventoryAnimator.SetTrigger("Gain_" + eResourceType.ToString());
        this.m_ResourcesGainGlowAnimator.SetTrigger("Pulse");
    }

    #endregion
}
