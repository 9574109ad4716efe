/*
 * Fills one entry of the player action log from a GameActionEvent. Initialize hides every section
 * and wires the button to raise OnClick with this entry. It then either shows the special-status
 * text, or looks up the PlayerAction, sets its log title and lets SetUpActionUI pick the card,
 * standard-project, conversion, achievement or corporation view by action type. When no
 * PlayerAction matches, the entry destroys its own GameObject. The owning PlayerLoggerElement
 * later restyles the background through SetBackgroundType as entries are added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.Localization;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class PlayerLoggerActionPlayed : MonoBehaviour
{
    /// <summary>
    /// Concrete event type, so listeners receive the clicked entry.
    /// </summary>
    public class PlayerLoggerActionEvent : UnityEvent<PlayerLoggerActionPlayed> { }
    [HeaderAttribute("References")] public Button Button;
    public Image Background;
    public Image BackgroundActive;
    public BackgroundSpriteType[] BackgroundImages;
    [SerializeField] private CardEffectController CardEffectController;
    [SerializeField] private CardActionController CardActionController;
    [SerializeField] private CardEffectController BlueCardEffectController;
    [SerializeField] private CardActionController BlueCardActionController;
    [SerializeField] private GameObject BlueCardEffectPanel;
    [SerializeField] private StandardProjectUILogElements StandardProjectUILogController;
    [SerializeField] private AchievementsUILogElements AchievementUILogController;
    [SerializeField] private GameObject RedCardPanel;
    [SerializeField] private GameObject PlantConversionUI;
    [SerializeField] private GameObject HeatConversionUI;

    [HeaderAttribute("Action Title")]
    [SerializeField] private TextMeshProUGUI ActionTitleText;
    [SerializeField] private TextMeshProUGUI SpecialStatusText;
    [SerializeField] private GameObject ActionTitlePanel;
    [SerializeField] private GameObject ActionViewPanel;

    /// <summary>
    /// Not serialized, so the instance created here is the one that listeners are added to.
    /// </summary>
    [NonSerialized]
    public PlayerLoggerActionEvent OnClick = new PlayerLoggerActionEvent();

    public GameActionEvent GameActionEvent { get; private set; } 

    /// <summary>
    /// Starts at None, so the first SetBackgroundType call always applies.
    /// </summary>
    private PlayerLoggerElement.EBackgroundType m_BackgroundType;

    public void Initialize(GameActionEvent aGameActionEvent)
    {
        GameActionEvent = aGameActionEvent;
        // Every section is hidden first; only the ones matching the action type are shown again
        // below.
        PlantConversionUI.SetActive(false);
        HeatConversionUI.SetActive(false);
        ActionTitlePanel.SetActive(false);
        ActionViewPanel.SetActive(false);
        SpecialStatusText.gameObject.SetActive(false);
        if (Button != null)
        {
            Button.onClick.AddListener(OnButtonClick);
        }

        if (aGameActionEvent.ActionType == (int)EActionType.SpecialStatus)
        {
            SpecialStatusText.gameObject.SetActive(true);
        }
        else
        {
            PlayerAction playerAction = PlayerAction.GetPlayerActionByPathID(aGameActionEvent.GameActionID, aGameActionEvent.PlayerLocalID);
            // Without a matching PlayerAction, the entry is destroyed. Destroy takes effect at the
            // end of the frame, so the background call below still runs.
            if (playerAction != null)
            {
                ActionTitleText.text = playerAction.GetPlayerLogString(aGameActionEvent);
                ActionTitlePanel.SetActive(true);
                ActionViewPanel.SetActive(true);
                SetUpActionUI();
            }
            else { Destroy(gameObject); }
        }

        SetBackgroundType(PlayerLoggerElement.EBackgroundType.Solo);

    }

    private void OnButtonClick()
    {
        OnClick.Invoke(this);
    }

    private void SetUpActionUI()
    {
        // The title set from the PlayerAction is kept, except where the forced-action case here or
        // the red-card path in SetUpCardUI replaces it.
        switch ((EActionType)GameActionEvent.ActionType)
        {
            case EActionType.BlueCard:
                SetUpBlueCardUI();
                break;
            case EActionType.PlayCard:
                SetUpCardUI();
                break;
            case EActionType.StandardProject:
                StandardProjectUILogController.ShowStandardProjectUIElement((EStandardProject)GameActionEvent.StandardProjectType);
                break;
            case EActionType.ConvertResource:
                SetupConversionUI();
                break;
            case EActionType.Milestone:
            case EActionType.Award:
                AchievementUILogController.ShowAchievementUI((EAchievementCategory)GameActionEvent.Achievement.AchievementCategory, GameActionEvent.Achievement.AchievementType);
                break;
            // End of turn shows only the title.
            case EActionType.EndTurn:
                break;
            default:
                // Any other type is shown as the corporation's forced action, titled with the
                // localized label followed by the corporation name in parentheses.
                TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(GameActionEvent.PlayerLocalID);
                TM_CorporationDataInfo corporationDataInfo = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(playerBoardData.Corporation);
                ActionTitleText.text = LocalizationInterface.GetLocalizedText("Log/ForcedAction") + " (" + LocalizationInterface.GetLocalizedText(corporationDataInfo.CorporationNameLocalizationId) + ")";
                CardActionController.ConfigureActions(new List<TM_CardAction> { corporationDataInfo.ForcedAction });

                break;
        }
    }

    private void SetUpCardUI()
    {
        // Only the first card of the event is shown.
        TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(GameActionEvent.Cards[0]);
        bool isRedCard = (cardData != null && cardData.Color == ECardColor.Red);

        // Red cards show a fixed panel and title and lose their click listener, so clicking no
        // longer raises OnClick.
        if (isRedCard)
        {
            RedCardPanel.SetActive(true);
            ActionTitleText.text = LocalizationInterface.GetLocalizedText("Log/RedCard");
            if (Button != null)
            {
                Button.onClick.RemoveListener(OnButtonClick);
            }
            return;
        }

        // An unknown card ID leaves only the title.
        if (cardData == null)
        {
            return;
        }

        List<TM_CardAction> nonBluePlayerActions = new List<TM_CardAction>();
        List<TM_CardAction> bluePlayerActions = new List<TM_CardAction>();

        // Blue player actions go to the blue panel; all others go to the main action controller.
        for (int i = 0; i < cardData.Actions.Count; i++)
        {
            if (cardData.Actions[i].IsBluePlayerAction)
            {
                bluePlayerActions.Add(cardData.Actions[i]);
            }
            else
            {
                nonBluePlayerActions.Add(cardData.Actions[i]);
            }
        }

        // The blue panel appears only when the card has passive effects or blue actions.
        if (cardData.PassiveEffects.Count > 0 || bluePlayerActions.Count > 0)
        {
            BlueCardEffectPanel.SetActive(true);
            BlueCardEffectController.ConfigureEffects(cardData.PassiveEffects);
            BlueCardActionController.ConfigureActions(bluePlayerActions);
        }

        CardActionController.ConfigureActions(nonBluePlayerActions);
        CardEffectController.ConfigureEffects(cardData.ImmediateEffects);
    }

    public bool IsCorporationBlueCard()
    {
        // A first card ID of 0 takes the corporation path in SetUpBlueCardUI.
        return GameActionEvent.Cards[0] == 0;
    }

    private void SetUpBlueCardUI()
    {
        // Corporation actions come from the corporation data of the player who logged the action;
        // otherwise only the played card's blue actions are listed.
        if (IsCorporationBlueCard())
        {
            TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(GameActionEvent.PlayerLocalID);
            TM_CorporationDataInfo corporationDataInfo = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(playerBoardData.Corporation);
            CardActionController.ConfigureActions(corporationDataInfo.Actions);
        }
        else
        {
            List<TM_CardAction> bluePlayerActions = new List<TM_CardAction>();
            List<TM_CardAction> playedCardActions = GameManager.Instance.DataSet.CardDataSet.GetCardById(GameActionEvent.Cards[0]).Actions;
            for (int i = 0; i < playedCardActions.Count; i++)
            {
                if (playedCardActions[i].IsBluePlayerAction)
                {
                    bluePlayerActions.Add(playedCardActions[i]);
                }
            }

            CardActionController.ConfigureActions(bluePlayerActions);
        }
     
        // Moves each action element's horizontal pivot to its left edge, keeping the vertical
        // pivot.
        foreach (RectTransform rectTransform in CardActionController.m_BlueCardActionContainer)
        {
            rectTransform.pivot = new Vector2(0f, rectTransform.pivot.y);
        }
    }

    public void SetBackgroundType(PlayerLoggerElement.EBackgroundType aType)
    {
        // Repeating the current type does nothing, and a destroyed entry or missing background is
        // ignored.
        if (m_BackgroundType == aType || this == null || Background == null || Background.rectTransform == null)
        {
            return;
        }

        m_BackgroundType = aType;
        // Bottom is mirrored vertically through a Y scale of -1; every other type uses normal
        // scale.
        Background.rectTransform.localScale = aType == PlayerLoggerElement.EBackgroundType.Bottom ? new Vector3(1f, -1f, 1f) : new Vector3(1f, 1f, 1f);

        // The first BackgroundImages entry with this type supplies the sprite; if there is none,
        // the old sprite stays.
        foreach (var v in BackgroundImages)
        {
            if (v.type == m_BackgroundType)
            {
                Background.sprite = v.sprite;
                return;
            }
        }

    }

    public void SetupConversionUI()
    {
        // Only plant and heat conversions have a view; other resource types show nothing.
        switch ((EResourceType)GameActionEvent.ResourceInfo.ResourceType)
        {
            case EResourceType.Plant:
                PlantConversionUI.SetActive(true);
                break;
            case EResourceType.Heat:
                HeatConversionUI.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Inspector pairing of a background type with its sprite.
    /// </summary>
    [Serializable]
    public class BackgroundSpriteType
    {
        public PlayerLoggerElement.EBackgroundType type;
        public Sprite sprite;
    }
}
