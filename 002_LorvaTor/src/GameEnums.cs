/*
 * Collects the game's shared enumerations: AI levels, achievements, action, card and effect kinds,
 * decks, corporations, board tiles, global parameters, resources, tags, screens and layers, state
 * machines, logging and tutorial targets. Most number their members from 0 in listed order, so
 * inserting a member shifts every later value. Several set explicit values instead: they start at
 * 1, include -1, or skip numbers, which changes what default(T) yields. A few, such as EAwardType,
 * ELogType and EMilestoneType, give each member its own bit so members can be combined. System is
 * imported for the Flags and Serializable attributes.
 */
using System;

/// <summary>
/// Easy, Medium and Hard take 0, 1 and 2 in listed order.
/// </summary>
public enum EAILevel
{
    Easy,
    Medium,
    Hard,
}

/// <summary>
/// Values start at 1, so default(EAchievementCategory) is 0, which matches no named member.
/// </summary>
public enum EAchievementCategory
{
    Award = 1,
    Milestone = 2,
}

/// <summary>
/// Members number from 0 in listed order, FirstJourney 0 through TutorialScoring 24, so a new
/// member belongs at the end if stored ints must keep their meaning.
/// </summary>
public enum EAchievementList
{
    FirstJourney,
    TeamEffort,
    Terraformer,
    NewHome,
    NoLongerRed,
    Landlord,
    BiggestReward,
    MostAchievements,
    VarietyExpert,
    ProjectManager,
    ItsASteal,
    ChangingThePlanet,
    PropMRover,
    Spirit,
    Opportunity,
    Curiosity,
    Beagle2,
    Sojourner,
    Collector,
    WinnerWinnerTerraformer,
    TutorialGameStructure,
    TutorialStandradProjects,
    TutorialCards,
    TutorialAdditionalActions,
    TutorialScoring,
}

/// <summary>
/// Numbered from StandardProject 0 to PropertyChangeAtTurnStart 30. Shared names do not share
/// numbers with ECardAction: IncreaseResource is 11 here but 3 there, so casting between the two
/// enums does not keep the name.
/// </summary>
public enum EActionType
{
    StandardProject,
    EndTurn,
    Milestone,
    Award,
    Conversion,
    PlayCard,
    PlaceTile,
    IncreaseGlobalParameter,
    IncreaseTerraformingRating,
    IncreaseVictoryPoints,
    DrawCard,
    IncreaseResource,
    SellCards,
    Bonus,
    BlueCard,
    ConvertResource,
    GainOnTag,
    OnTilePlaced,
    GainForTilesInPlay,
    AddResourceToCard,
    DrawAndSelectCards,
    ActionChoice,
    CopyProduction,
    ConvertAnyHeatProduction,
    ConvertAnyResource,
    AddTemporaryDiscount,
    StealResource,
    DiscardCardFromHand,
    NitrogenRichAsteroid,
    // Read by the player log; no action writes these yet.
    SpecialStatus,
    PropertyChangeAtTurnStart,
}

/// <summary>
/// Count is 2, the number of agent kinds listed before it.
/// </summary>
public enum EAgentType
{
    Human,
    AI,
    Count,
}

/// <summary>
/// Each award has its own bit, so awards combine into one mask. For example, Landlord | Scientist
/// is 1 | 4 = 5, and None (0) is the empty mask.
/// </summary>
[Flags]
public enum EAwardType
{
    None = 0,
    Landlord = 1,
    Banker = 2,
    Scientist = 4,
    Thermalist = 8,
    Miner = 16,
}

/// <summary>
/// None is 0, so a default-valued bonus reads as None.
/// </summary>
public enum EBonusType
{
    None,
    Card,
    Steel,
    Titanium,
    Plant,
    HeatProduction,
    Temperature,
    WaterTile,
}

/// <summary>
/// Explicit values 1 to 14 with no gaps, so 0 names no card action.
/// </summary>
public enum ECardAction
{
    SpendForAction = 1,
    IncreaseGlobalParameter = 2,
    IncreaseResource = 3,
    DrawCard = 4,
    AddTile = 5,
    LookAtCard = 6,
    IncreaseTerraforming = 7,
    GainForTilesInPlay = 8,
    AddResourceToCard = 9,
    ConvertCardResource = 10,
    ActionChoice = 11,
    SpendToGain = 12,
    ConvertAnyResource = 13,
    PeekAndGainOnTagCard = 14,
}

public enum ECardColor
{
    Blue,
    Green,
    Red,
}

/// <summary>
/// Carries [Flags], but the decks are numbered 1 to 7 in sequence, with AllCardsDeck at 3.
/// </summary>
[Flags]
public enum ECardDeckId
{
    ActionCardsDeck = 1,
    VerticalSliceDeck = 2,
    AllCardsDeck = 3,
    BaseDeck = 4,
    CorporateDeck = 5,
    TutorialDeck = 6,
    PAXDeck = 7,
}

/// <summary>
/// Explicit values 1 to 28, consecutive; 0 is not a member, and REMOVED holds 3.
/// </summary>
public enum ECardEffect
{
    IncreaseResource = 1,
    AddCard = 2,
    REMOVED = 3,
    SpendToGain = 4,
    IfFirstCard = 5,
    ChangeCardRequirement = 6,
    IncreaseTerraformingRating = 7,
    OnTilePlaced = 8,
    ReduceCost = 9,
    IncreaseVictoryPoint = 10,
    GainOnTag = 11,
    GainOnStandardProject = 12,
    ChangeConversionRate = 13,
    AddCardToResource = 14,
    ActionChoice = 15,
    StealResource = 16,
    DrawAndSelectCards = 17,
    CopyProduction = 18,
    ConvertResource = 19,
    ProtectFromStealing = 20,
    AddTemporaryDiscount = 21,
    TilePlacementBonusEffect = 22,
    GainOnSpendEffect = 23,
    PayWithHeatEffect = 24,
    DiscardCardFromHand = 25,
    OlympusConference = 26,
    ViralEnhancers = 27,
    NitrogenRichAsteroid = 28,
}

public enum ECardEra
{
    Basic,
    Corporate,
    Venus,
    Promo,
}

/// <summary>
/// Explicit values 1 to 6; default(ECardRequirement) is 0, which matches no member.
/// </summary>
public enum ECardRequirement
{
    Tags = 1,
    GlobalParameterValue = 2,
    HaveCard = 3,
    TilePlacedQuantity = 4,
    NearTileType = 5,
    ResourceProductionRequirement = 6,
}

public enum ECardResourceTarget
{
    ThisCard,
    AnyOfYourCards,
    AnyOpponentCard,
    AnyCard,
    AnotherOfYourCards,
}

public enum ECardState
{
    ViewOnly,
    SelectCard,
    BuyCard,
    PlayCard,
    ChooseCardAction,
    ChooseResourceToConvert,
    ViewOpponent,
    DraftCard,
}

public enum ECardTarget
{
    Self,
    Opponents,
    Everyone,
}

/// <summary>
/// Members take 0 to 6 in listed order, from Static to MustHaveAtLeastXResourcesOnCard.
/// </summary>
[Serializable]
public enum ECardVPEffect
{
    Static,
    ByTag,
    ByTileType,
    ByCardResource,
    ByCapital,
    ByCommercialDistrict,
    MustHaveAtLeastXResourcesOnCard,
}

/// <summary>
/// Values skip 3: BeginnerCorporation 1, BaseCorporations 2, CorporateEraCorporation 4,
/// PaxCorporation 5.
/// </summary>
public enum ECorporationDeckId
{
    BeginnerCorporation = 1,
    BaseCorporations = 2,
    CorporateEraCorporation = 4,
    PaxCorporation = 5,
}

/// <summary>
/// Its only member, Beginner, is 0, which under [Flags] is also the value with no bits set.
/// </summary>
[Flags]
public enum ECorporationEra
{
    Beginner = 0,
}

/// <summary>
/// None is -1 and Beginner is 0, so default(ECorporationType) is Beginner, not None. Named
/// corporations run from Inventrix 1 to TharsusRepublic 12.
/// </summary>
[Flags]
public enum ECorporationType
{
    None = -1,
    Beginner = 0,
    Inventrix = 1,
    PhoboLob = 2,
    Helion = 3,
    Teractor = 4,
    SaturnSystems = 5,
    UNMI = 6,
    InterplanetaryCinematics = 7,
    Credicor = 8,
    Thorgate = 9,
    MiningGuild = 10,
    Ecoline = 11,
    TharsusRepublic = 12,
}

public enum ECreationPanel
{
    None,
    GameSettings,
    InvitePlayers,
    SelectAI,
    GameInfoLocal,
    GameInfoOnline,
    ChatLobby,
}

public enum EDebugCategory
{
    MainMenu,
    Gameplay,
    Cards,
    Resources,
    Achievements,
    InitGame,
    Network,
}

public enum EDebugType
{
    Toggle,
    Trigger,
    Auto,
}

public enum EDeckType
{
    Cards,
    Corporations,
}

public enum EDiscountType
{
    None,
    CardPrice,
    StandardProject,
}

public enum EEndTurnType
{
    Pass,
    EndTurn,
}

public enum EGamePlayerState
{
    None,
    Waiting,
    WithAI,
    WithHuman,
    InLobby,
}

/// <summary>
/// Explicit values with gaps: Any -1, the base variants 0 to 3, Tutorial1 10, Cheat1 20 and
/// VerticalSlice 50. default(EGameVariant) is BaseGame.
/// </summary>
public enum EGameVariant
{
    Any = -1,
    BaseGame = 0,
    CorporateEra = 1,
    Venus = 2,
    SoloMode = 3,
    Tutorial1 = 10,
    Cheat1 = 20,
    VerticalSlice = 50,
}

public enum EGenericPopupPreset
{
    YesOnly,
    NoOnly,
    CancelOnly,
    YesNo,
    YesCancel,
    NoCancel,
    YesNoCancel,
    NoButtons,
}

public enum EGlobalParameter
{
    TemperatureLevel,
    OxygenLevel,
    OceanLevel,
}

public enum EGlobalParameterNumberState
{
    Initial,
    Incomplete,
    Active,
    Complete,
}

public enum EGridTileLocationName
{
    None,
    NoctisCity,
    GanymedeColony,
    PhobosSpaceHaven,
    ArsiaMons,
    PavonisMons,
    AscraeusMons,
    TharsisTholus,
}

public enum EGridTileType
{
    Normal,
    Ocean,
    City,
    Greenery,
    Capital,
    NaturalPreserve,
    MiningArea,
    CommercialDistrict,
    NuclearZone,
    IndustrialCenter,
    EcologicalZone,
    LavaFlows,
    MoholeArea,
    RestrictedArea,
    Flooding,
    ReservedForPlayer,
    Ganymede,
}

public enum EHudScreenElements
{
    Callouts,
    PlayerTabs,
    GlobalParameters,
    ActionButtons,
    PlayerTray,
    ChatButton,
    CheckGameStateToggle,
}

/// <summary>
/// Member names are lower camel case, so ToString() yields strings such as "create" or
/// "inviteSent".
/// </summary>
public enum ELaunchMethod
{
    create,
    join,
    resume,
    matchmaking,
    inviteSent,
    inviteReceived,
    previousMap,
    restart,
}

/// <summary>
/// Each category has its own bit, so categories combine. For example, Online | AI is 2 | 16 = 18,
/// and (mask &amp; ELogType.AI) != 0 tests a single category.
/// </summary>
[Flags]
public enum ELogType
{
    Debug = 1,
    Online = 2,
    DataInitialization = 4,
    StateMachine = 8,
    AI = 16,
    EndGame = 32,
    PlayerActions = 64,
    GameFlow = 128,
    OnlineDebug = 256,
    AsmoLogger = 512,
    UI = 1024,
    Notification = 2048,
    Tutorial = 4096,
    EventQueue = 8192,
}

/// <summary>
/// Milestones use single bits 1 to 16. None is -1, which as an int has every bit set, so masking
/// None with any milestone yields that milestone rather than 0.
/// </summary>
[Flags]
public enum EMilestoneType
{
    None = -1,
    Terraformer = 1,
    Mayor = 2,
    Gardener = 4,
    Builder = 8,
    Planner = 16,
}

/// <summary>
/// None comes last at 5, so a default-valued color is Green, not None.
/// </summary>
public enum EPlayerColor
{
    Green,
    Grey,
    Yellow,
    Red,
    Blue,
    None,
}

/// <summary>
/// Internal to its assembly. Victory, Defeat and draw take 0, 1 and 2.
/// </summary>
internal enum EPlayerResult
{
    Victory,
    Defeat,
    draw,
}

public enum EPlayerResultState
{
    None,
    HorseRace,
    ReorderPlayers,
    ScoreBoard,
}

public enum EQuantityCalculatorType
{
    Static,
    ByTag,
}

/// <summary>
/// MegaCredit through Heat (0 to 5) carry TM_ProductionResource; Microbe, Animal, Fighter and
/// Science (6 to 9) do not. None is -1, so default(EResourceType) is MegaCredit.
/// </summary>
[Flags]
public enum EResourceType
{
    None = -1,
    [TM_ProductionResource]
    MegaCredit = 0,
    [TM_ProductionResource]
    Steel = 1,
    [TM_ProductionResource]
    Titanium = 2,
    [TM_ProductionResource]
    Plant = 3,
    [TM_ProductionResource]
    Energy = 4,
    [TM_ProductionResource]
    Heat = 5,
    Microbe = 6,
    Animal = 7,
    Fighter = 8,
    Science = 9,
}

public enum EScene
{
    None,
    Gamescene,
}

public enum EScoreType
{
    AwardsScore,
    MilestonesScore,
    TerraFormingScore,
    CitiesScore,
    GreeneriesScore,
    VictoryPoints,
    FinalScore,
}

public enum EScreen
{
    TransitionScreen,
    GenericPopup,
    LoginScreen,
    RegisterScreen,
    MainMenuScreen,
    LoadingScreen,
    GameCreationScreen,
    HUDScreen,
    CorporationSelectionPopup,
    ResultScreen,
    ActionPopup,
    CardSelectionScreen,
    SellPatentPopupScreen,
    ViewPlayerCardsScreen,
    ExpandPlayerCardsScreen,
    CardResourcesPopup,
    CardTagsPopup,
    CardVictoryPointsPopup,
    CardActionsPopup,
    CardEffectsPopup,
    ViewCorporationCardScreen,
    DebugScreen,
    ConsoleScreen,
    FreeCamScreen,
    LobbyScreen,
    ServerBrowserScreen,
    MatchmakingScreen,
    ResumeGamesScreen,
    PlayerCardResourceScreen,
    OpponentCardResourceScreen,
    CrossPromo,
    BackgroundScreen,
    OnlineScreen,
    LeaderboardScreen,
    OptionScreen,
    SettingScreen,
    RuleScreen,
    CreditScreen,
    LegalScreen,
    ChooseCardActionCardScreen,
    StealResourceScreen,
    CopyProductionScreen,
    ServerBrowserFilterScreen,
    PlayerProfileScreen,
    AchievementScreen,
    TutorialScreen,
    ChatScreen,
    LEGACY_InGameChatScreen,
    InvitePopupScreen,
    AchievementPopup,
    RatingPopupScreen,
    BlackOverlay,
    GameOptionScreen,
    /// <summary>
    /// Count is 53, the number of screens listed above it; the five screens below take 54 to 58.
    /// </summary>
    Count,
    ShowOpponentCardScreen,
    ShowPlayerLogCardScreen,
    TutorialSelectionScreen,
    ChooseResourceToConvertCardScreen,
    ResetPasswordScreen,
}

/// <summary>
/// Count is 7, the number of layers before it; layers run from Background 0 to Debug 6 in listed
/// order.
/// </summary>
public enum EScreenLayer
{
    Background,
    Main,
    Popup,
    Tutorial,
    HUD,
    Transition,
    Debug,
    Count,
}

public enum EScreenTransition
{
    None,
    DefaultTransition,
}

public enum EScreenTransitionType
{
    Trigger,
    Bool,
    Int,
    Float,
}

public enum ESelectCardsState
{
    BuyCards,
    SelectCards,
    ViewOnly,
    DraftSelection,
}

public enum ESortingMethod
{
    None,
    Cost,
    Playability,
    CardColor,
    Tags,
    Chronological,
}

/// <summary>
/// None is 0 and Count is 7; the six projects from SellPatents to City take 1 to 6.
/// </summary>
public enum EStandardProject
{
    None,
    SellPatents,
    PowerPlant,
    Asteroid,
    Aquifer,
    Greenery,
    City,
    Count,
}

/// <summary>
/// Values 1 to 8 name whole game modes and 100 to 110 name phases, so the two ranges never overlap.
/// </summary>
public enum EStateMachine
{
    None = 0,
    OfflineStandard = 1,
    Solo = 2,
    PassAndPlayStandard = 3,
    OfflineStandardDraft = 4,
    OnlineStandard = 5,
    OnlineStandardDraft = 6,
    PassAndPlayDraft = 7,
    Tutorial = 8,
    Initialization = 100,
    PlayerSetup = 101,
    Action = 102,
    Production = 103,
    PlayerOrder = 104,
    Research = 105,
    DraftResearch = 106,
    SubDraftResearch = 107,
    FinalPlantConversion = 108,
    EndGame = 109,
    Draft = 110,
}

/// <summary>
/// None is -1, so default(ETagType) is Building (0); the tags run up to Event at 10.
/// </summary>
[Serializable]
[Flags]
public enum ETagType
{
    None = -1,
    Building = 0,
    Space = 1,
    Power = 2,
    Science = 3,
    Jovian = 4,
    Earth = 5,
    Plant = 6,
    Microbe = 7,
    Animal = 8,
    City = 9,
    Event = 10,
}

public enum ETemporaryDiscountType
{
    Card,
    GlobalParameter,
}

[Serializable]
public enum ETilePlacementRules
{
    AllAvailableRules,
    CityRules,
    GreeneryRules,
    OceanRules,
    AnywhereButNoctisRules,
    NoAdjacentTilesRules,
    MiningAreaRules,
    MiningAreaAdjacentToYouRules,
    AnywhereButWater,
    AdjacentToCity,
    AdjacentToTwoCities,
    AdjacentToGreenery,
    GanymedeRule,
    PhobosRule,
}

public enum ETutorialArrow
{
    None,
    GlobalParameters,
    PlayerTab,
    BeginnnerCorporation,
    ConfirmCorporationSelection,
    SelectHandDeck,
    PlayerBoard,
    PlayerBoardMC,
    PlayerBoardResources,
    PlayerBoardVP,
    PlayerBoardAction,
    PlayerBoardEffect,
    PlayerTabButton,
    ResearchPhaseFirstCard,
    ResearchPhaseBuy,
    HandCard,
    CardRequirement,
    StandardProject,
    Milestones,
    Awards,
    StandardProjectCity,
    StandardProjectGreenery,
    StandardProjectAquifer,
    CityPlacement,
    OceanPlacement,
    GreeneryPlacement,
    FirstAction,
    PlantConversion,
    HeatConversion,
    SecondAction,
    CardTag,
    CardArrowRight,
    MilestonesTerraformer,
    UseCard,
    PlayerTabButton2,
    CardTag2,
    StandardProjectSellPatent,
    StandardProjectPowerPlant,
    StandardProjectAsteroid,
    StandardProjectSellPatentConfirmation,
    StandardProjectSellPatentSell,
    CorporationDescription,
    CorporationStartingEffects,
    CardCost,
    CardEffects,
    CardInfoButton,
    CardVictoryPoints,
    CardAction,
    CardDecreaseCost,
    CardResourceProductionRequirement,
    LandlordAward,
    FirstEffect,
    CloseEffects,
    ThirdAction,
    FourthAction,
    ActionPlayerSelect,
    GPOcean,
    GPOxygen,
    GPOxygenBonus,
    GPTemperature,
    GPTemperatureBonus,
    GPGeneration,
    PlayerBoardProduction,
    SecondAddResourceChoice,
    ThirdAddResourceChoice,
    CardVictoryPoints2,
    BlueCardEffect,
}

/// <summary>
/// None is -1 and Default is 0, so the members after Default count up from 1: ConfirmCorporation is
/// 1 and SellCard is 35.
/// </summary>
public enum ETutorialButtonType
{
    None = -1,
    Default = 0,
    ConfirmCorporation,
    SelectCard,
    BuyCards,
    GenericPopupButton,
    ProjectCardHand,
    ExpandSpecificCard,
    UseCard,
    NextCardArrow,
    StandardProjectTopButton,
    CityStandardProject,
    GreeneryStandardProject,
    OceanStandardProject,
    MilestoneTopButton,
    TerraformerMilestone,
    AwardTopButton,
    PlayerTabSkipTurnButton,
    P_Tray_PlantConvertion,
    P_Tray_HeatConvertion,
    P_Tray_PlayerCards,
    P_Tray_CardResources,
    P_Tray_AvailableActions,
    ExpandCard,
    SelectBlueAction,
    PayWithResources,
    SellPatentStandardProject,
    PowerPlantStandardProject,
    AsteroidStandardProject,
    SelectCorporation,
    LandlordAward,
    P_Tray_AvailableEffects,
    CloseEffects,
    ConfirmAddRessourceToCard,
    ConfirmCardActionSelection,
    ScoreboardDone,
    SellCard,
}

public enum ETutorialPopupType
{
    None,
    Centered,
    Top,
    Left,
    Right,
}

public enum ETutorialScrollbarType
{
    StandardProject,
    Milestones,
    Awards,
}

/// <summary>
/// Undefined is 0, so a default-valued field reads as Undefined.
/// </summary>
public enum EViewCardsScreenState
{
    Undefined,
    ViewHandCards,
    ViewPlayerUsedCards,
    ViewOpponentUsedCards,
}
