using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
	/// <summary>
	/// What the scene and prefabs held that reflection cannot infer: the screen map, the component
	/// a prefab's object field carries, list contents, popup presets, tabs, and the persistent
	/// listeners that join one component to another. Buttons are not wired here: the front end's
	/// press stands for them.
	/// </summary>
	public static class SceneTable
	{
		#region Screen map

		/// <summary>Every screen: its EScreen name, its class and its layer.</summary>
		public static readonly string[][] Screens =
		{
			new[] { "TransitionScreen", "TransitionScreen", "Transition" },
			new[] { "GenericPopup", "GenericPopup", "Popup" },
			new[] { "LoginScreen", "LoginScreen", "Main" },
			new[] { "RegisterScreen", "RegisterScreen", "Main" },
			new[] { "MainMenuScreen", "MainMenuScreen", "Main" },
			new[] { "LoadingScreen", "LoadingScreen", "Transition" },
			new[] { "GameCreationScreen", "GameCreationScreen", "Main" },
			new[] { "HUDScreen", "HUDScreen", "Main" },
			new[] { "CorporationSelectionPopup", "CorporationSelectionPopup", "Popup" },
			new[] { "ResultScreen", "ResultScreen", "Main" },
			new[] { "ActionPopup", "ActionPopup", "Popup" },
			new[] { "CardSelectionScreen", "CardSelectionScreen", "Popup" },
			new[] { "SellPatentPopupScreen", "SellPatentPopupScreen", "Popup" },
			new[] { "ViewPlayerCardsScreen", "ViewPlayerCardsScreen", "Popup" },
			new[] { "ExpandPlayerCardsScreen", "ExpandPlayerCardsScreen", "Popup" },
			new[] { "CardResourcesPopup", "CardResourcesPopup", "Popup" },
			new[] { "CardTagsPopup", "CardTagsPopup", "Popup" },
			new[] { "CardVictoryPointsPopup", "CardVictoryPointsPopup", "Popup" },
			new[] { "CardActionsPopup", "CardActionsPopup", "Popup" },
			new[] { "CardEffectsPopup", "CardEffectsPopup", "Popup" },
			new[] { "ViewCorporationCardScreen", "ViewCorporationCardScreen", "Popup" },
			new[] { "DebugScreen", "DebugScreen", "Debug" },
			new[] { "ConsoleScreen", "ConsoleScreen", "Debug" },
			new[] { "FreeCamScreen", "FreeCamScreen", "HUD" },
			new[] { "LobbyScreen", "LobbyScreen", "Main" },
			new[] { "ServerBrowserScreen", "ServerBrowserScreen", "Main" },
			new[] { "MatchmakingScreen", "MatchmakingScreen", "Main" },
			new[] { "ResumeGamesScreen", "ResumeGamesScreen", "Main" },
			new[] { "PlayerCardResourceScreen", "PlayerCardResourceScreen", "Popup" },
			new[] { "OpponentCardResourceScreen", "OpponentCardResourceScreen", "Popup" },
			new[] { "CrossPromo", "CrossPromoView", "Popup" },
			new[] { "BackgroundScreen", "BackgroundScreen", "Background" },
			new[] { "OnlineScreen", "OnlineGameScreen", "Main" },
			new[] { "LeaderboardScreen", "LeaderboardScreen", "Main" },
			new[] { "OptionScreen", "OptionScreen", "Main" },
			new[] { "SettingScreen", "SettingScreen", "Main" },
			// The rules are a page of tabs, the credits the option screen's layout with the version.
			new[] { "RuleScreen", "MultiTabScreen", "Main" },
			new[] { "CreditScreen", "OptionScreen", "Main" },
			new[] { "LegalScreen", "LegalScreen", "Main" },
			new[] { "ChooseCardActionCardScreen", "ChooseCardActionCardScreen", "Popup" },
			new[] { "StealResourceScreen", "StealResourceScreen", "Popup" },
			new[] { "CopyProductionScreen", "CopyProductionScreen", "Popup" },
			new[] { "ServerBrowserFilterScreen", "ServerBrowserFilterScreen", "Popup" },
			new[] { "PlayerProfileScreen", "PlayerProfileScreen", "Main" },
			new[] { "AchievementScreen", "AchievementScreen", "Main" },
			new[] { "TutorialScreen", "TutorialScreen", "Tutorial" },
			new[] { "ChatScreen", "ChatScreen", "Popup" },
			new[] { "LEGACY_InGameChatScreen", "InGameChatScreen", "Popup" },
			new[] { "InvitePopupScreen", "InvitePopupScreen", "Popup" },
			new[] { "AchievementPopup", "AchievementPopup", "Popup" },
			new[] { "RatingPopupScreen", "RatePopupScreen", "Popup" },
			new[] { "BlackOverlay", "BlackOverlayScreen", "Popup" },
			new[] { "GameOptionScreen", "GameOptionScreen", "Popup" },
			new[] { "ShowOpponentCardScreen", "ShowOpponentCardScreen", "Popup" },
			new[] { "ShowPlayerLogCardScreen", "ShowPlayerLogCardScreen", "Popup" },
			new[] { "TutorialSelectionScreen", "TutorialSelectionScreen", "Main" },
			new[] { "ChooseResourceToConvertCardScreen", "ChooseResourceToConvertCardScreen", "Popup" },
			new[] { "ResetPasswordScreen", "ResetPasswordScreen", "Main" },
		};

		/// <summary>The rule pages (tabs of the rule screen).</summary>
		private static readonly string[] RULE_TABS = { "Rules/Overview", "Rules/Turn", "Rules/Scoring" };

		/// <summary>Object fields holding a button (the popup's default buttons).</summary>
		private static readonly string[] BUTTON_OBJECTS =
		{
			"GenericPopup.DefaultCloseButton", "GenericPopup.DefaultYesButton", "GenericPopup.DefaultNoButton", "GenericPopup.DefaultOkButton",
		};

		/// <summary>Fields the prefabs leave empty (the code checks them): the chat line's player colour, which only a game's chat sets.</summary>
		private static readonly string[] EMPTY_FIELDS = { "ChatNode.PlayerColorIndicator" };

		/// <summary>Prefab fields (of one class, its own or the declaring one, or of every class by that name) whose object carries a class their name does not give.</summary>
		private static readonly Dictionary<string, string> PREFAB_CLASSES = new Dictionary<string, string>
		{
			{ "CorporationSelectionPopup.m_CorporateCardPrefab", "CorporationCard" },
			{ "m_CardResourcePrefab", "ResourceUI" },
			{ "m_TerraRatingPrefab", "CardTerraratingUI" },
			{ "BigCardPreview.m_ActionContainerPrefab", "CardActionController" },
			{ "BigCardPreview.m_ImmediateEffectContainerPrefab", "CardEffectController,CardActionController" },
			{ "BigCardPreview.m_PassiveEffectContainerPrefab", "BlueCardContainerUI" },
			{ "ExpandPlayerCardsScreen.PlayerCardPrefab", "BigCardPreview" },
			{ "ViewPlayerCardsScreen.PlayerCardPrefab", "CardPreview" },
			{ "HUD_PlayerTab.TabRessourcePrefab", "HUD_TabRessource" },
			{ "ResumeGamesScreen.GameInfoPrefab", "ResumeGameScreenGameInfo" },
			{ "CardActionsPopup.CardInfoElementPrefab", "CardActionElement" },
			{ "CardEffectsPopup.CardInfoElementPrefab", "CardEffectElement" },
			{ "AchievementScreen.AchievementPanel", "AchievementPanel" },
			{ "ConsoleScreen.SuggestionPrefab", "ConsoleElement" },
			{ "ConsoleScreen.InstancePrefab", "ConsoleInstanceElement" },
			{ "DebugScreen.DebugTriggerPrefab", "DebugTriggerElement" },
			{ "DebugScreen.DebugTogglePrefab", "DebugToggleElement" },
			{ "DebugScreen.DebugAutoPrefab", "DebugAutoElement" },
			{ "TESTCardLoader.PlayerCardPrefab_Small", "CardPreview" },
			{ "TESTCardLoader.PlayerCardPrefab_Big", "BigCardPreview" },
		};

		/// <summary>Lists of parts, one child a key: the list, the part's class, its key field and the keys.</summary>
		private static readonly string[][] KEYED_LISTS =
		{
			new[] { "HUD_PlayerTray.Resources", "HUD_PlayerTabResource", "_ResourceType", "MegaCredit,Steel,Titanium,Plant,Energy,Heat" },
			new[] { "HUD_PlayerTray.TogglePopupButtons", "HUD_TogglePopupButton", "ScreenType", "CardResourcesPopup,CardTagsPopup,CardVictoryPointsPopup,CardActionsPopup,CardEffectsPopup" },
			new[] { "HUD_TopActionButtons.ActionButtons", "HUD_TopActionButton", "ActionType", "StandardProject,Milestone,Award" },
			new[] { "ActionPanelBase.m_ActionElements", "StandardProjectElement", "StandardProjectType", "SellPatents,PowerPlant,Asteroid,Aquifer,Greenery,City" },
			new[] { "MilestonesPanel.m_ActionElements", "MilestoneElement", "MilestoneType", "Terraformer,Mayor,Gardener,Builder,Planner" },
			new[] { "AwardsPanel.m_ActionElements", "AwardElement", "AwardType", "Landlord,Banker,Scientist,Thermalist,Miner" },
			new[] { "CardCostDecreaseController.m_ResourceConversionPanels", "ResourceConversionPanel", "m_ResourceType", "Steel,Titanium,Heat" },
		};

		/// <summary>
		/// The buttons the prefabs marked for the lessons' steps (a TutorialButton of a type), and the parts their
		/// arrows point at: the part (its class, or class[key] in a keyed list), the field of its button (or of the
		/// object or canvas group a button sat on; empty: the part's own object; no such field: its child of that
		/// name), the type (empty: no button, an arrow alone) and the tutorial arrow pointing at it, if any.
		/// </summary>
		private static readonly string[][] TUTORIAL_BUTTONS =
		{
			new[] { "HUD_TopActionButton[StandardProject]", "ActionButton", "StandardProjectTopButton", "StandardProject" },
			new[] { "HUD_TopActionButton[Milestone]", "ActionButton", "MilestoneTopButton", "Milestones" },
			new[] { "HUD_TopActionButton[Award]", "ActionButton", "AwardTopButton", "Awards" },
			new[] { "StandardProjectElement[City]", "UseButton", "CityStandardProject", "StandardProjectCity" },
			new[] { "StandardProjectElement[SellPatents]", "UseButton", "SellPatentStandardProject", "StandardProjectSellPatent" },
			new[] { "MilestoneElement[Terraformer]", "UseButton", "TerraformerMilestone", "MilestonesTerraformer" },
			new[] { "AwardElement[Landlord]", "UseButton", "LandlordAward", "LandlordAward" },
			new[] { "HUD_TogglePopupButton[CardActionsPopup]", "OpenButton", "P_Tray_AvailableActions", "PlayerBoardAction" },
			new[] { "HUD_PlayerTray", "PlantConversion", "P_Tray_PlantConvertion" },
			new[] { "HUD_PlayerTray", "HeatConversion", "P_Tray_HeatConvertion" },
			new[] { "HUD_PlayerTray", "CardHand", "P_Tray_PlayerCards" },
			// The tray's arrows sit on the tray: the game hides its buttons while the human is not to act, as a step starts.
			new[] { "HUD_PlayerTray", "", "", "PlayerBoard" },
			new[] { "HUD_PlayerTray", "", "", "PlantConversion" },
			new[] { "HUD_PlayerTray", "", "", "HeatConversion" },
			new[] { "HUD_PlayerTray", "", "", "SelectHandDeck" },
			new[] { "HUD_PlayerTabResource[MegaCredit]", "", "", "PlayerBoardMC" },
			new[] { "HUD_GlobalParameters", "", "", "GlobalParameters" },
			new[] { "HUD_EndTurnPanel", "", "PlayerTabSkipTurnButton" },
			new[] { "CardSelectionScreen", "DoneButton", "BuyCards", "ResearchPhaseBuy" },
			new[] { "CorporationCard", "m_BtnSelect", "SelectCorporation" },
			new[] { "CorporationCard", "TutorialArrows", "", "BeginnnerCorporation" },
			new[] { "CardPreview", "TutorialArrow", "", "HandCard" },
			new[] { "ScrollSnapRect", "NextButton", "NextCardArrow", "CardArrowRight" },
			new[] { "BigCardPreview", "m_BtnUse", "UseCard", "UseCard" },
			new[] { "CardActionElement", "m_ActiveButton", "SelectBlueAction" },
			// At the first of the card actions listed.
			new[] { "CardActionsPopup", "", "", "FirstAction" },
			new[] { "Scoreboard", "DoneButton", "ScoreboardDone" },
		};

		/// <summary>Component fields whose object carries a subclass of the field's class, and object fields whose object carries a class.</summary>
		private static readonly Dictionary<string, string> FIELD_CLASSES = new Dictionary<string, string>
		{
			{ "ActionPopup.StandardProjects", "ActionPanelBase" },
			{ "ActionPopup.Milestones", "MilestonesPanel" },
			{ "ActionPopup.Awards", "AwardsPanel" },
			{ "ChatScreen.EmptyChatUser", "TextMeshProUGUI" },
		};

		/// <summary>Lists of images, with their length: the slots of the milestones and awards bought.</summary>
		private static readonly Dictionary<string, int> IMAGE_LISTS = new Dictionary<string, int>
		{
			{ "HUD_PurchasedAchievements`1.AchievementsPurchased", 3 },
		};

		/// <summary>The look sets of cards: their class, and the class every template they map a key to derives from.</summary>
		private static readonly Dictionary<string, string> UI_SETS = new Dictionary<string, string>
		{
			{ "CardEffectUIDataSet", "BaseCardEffectUI" },
			{ "CardActionUIDataSet", "BaseCardActionUI" },
			{ "CardRequirementUIDataSet", "BaseCardRequirementUI" },
			{ "CardRequirementEffectUIDataSet", "BaseEffectReqUI" },
			{ "VPEffectUIDataSet", "BaseVictoryPointEffectUI" },
		};

		/// <summary>Keys whose look's class the names do not give.</summary>
		private static readonly Dictionary<string, string> UI_CLASSES = new Dictionary<string, string>
		{
			{ "AddCardToResource", "AddResourceToCardEffectUI" },
			{ "ConvertResource", "ConvertProductionEffectUI" },
			{ "ResourceProductionRequirement", "ProductionReqUI" },
		};

		#endregion

		#region Attributes

		/// <summary>The data assets by name (game events, variables), shared by every template.</summary>
		public static readonly Dictionary<string, ScriptableObject> Assets = new Dictionary<string, ScriptableObject>();

		#endregion

		#region Hooks of the template builder

		/// <summary>A value the table gives a field instead of the reflected child; false when it gives none.</summary>
		public static bool FieldValue( Component aOwner, FieldInfo aField, out object aValue )
		{
			aValue = null;
			string lKey = aField.DeclaringType.Name + "." + aField.Name;
			if ( Array.IndexOf( EMPTY_FIELDS, lKey ) >= 0 )
			{
				return true;
			}
			if ( Array.IndexOf( BUTTON_OBJECTS, lKey ) >= 0 )
			{
				GameObject lButton = TemplateBuilder.Child( aOwner.gameObject, aField.Name );
				lButton.AddComponent<Button>();
				aValue = lButton;
				return true;
			}
			if ( PREFAB_CLASSES.TryGetValue( aOwner.GetType().Name + "." + aField.Name, out string lClass ) || PREFAB_CLASSES.TryGetValue( lKey, out lClass )
				|| PREFAB_CLASSES.TryGetValue( aField.Name, out lClass ) )
			{
				Component lPrefab = TemplateBuilder.Prefab( lClass.Split( ',' ).Select( GameTypes.Get ).ToArray() );
				aValue = aField.FieldType == typeof( GameObject ) ? (object)lPrefab.gameObject : lPrefab;
				return true;
			}
			if ( FIELD_CLASSES.TryGetValue( lKey, out string lFieldClass ) )
			{
				Component lPart = TemplateBuilder.AddFilled( TemplateBuilder.Child( aOwner.gameObject, aField.Name ), GameTypes.Get( lFieldClass ), 1 );
				aValue = aField.FieldType == typeof( GameObject ) ? (object)lPart.gameObject : lPart;
				return true;
			}
			if ( IMAGE_LISTS.TryGetValue( lKey, out int lCount ) )
			{
				aValue = Enumerable.Range( 0, lCount ).Select( i => TemplateBuilder.Child( aOwner.gameObject, aField.Name + i ).AddComponent<Image>() ).ToList();
				return true;
			}
			// A list is keyed by the class that holds it, or by the one that declares it.
			string[] lKeyedList = KEYED_LISTS.FirstOrDefault( l => l[ 0 ] == aOwner.GetType().Name + "." + aField.Name ) ?? KEYED_LISTS.FirstOrDefault( l => l[ 0 ] == lKey );
			if ( lKeyedList != null )
			{
				var lParts = (IList)Activator.CreateInstance( aField.FieldType );
				Type lPartType = GameTypes.Get( lKeyedList[ 1 ] );
				foreach ( string lPartKey in lKeyedList[ 3 ].Split( ',' ) )
				{
					Component lPart = TemplateBuilder.AddFilled( TemplateBuilder.Child( aOwner.gameObject, lPartKey ), lPartType, 1 );
					FieldInfo lKeyField = GameTypes.Field( lPartType, lKeyedList[ 2 ] );
					lKeyField.SetValue( lPart, System.Enum.Parse( lKeyField.FieldType, lPartKey ) );
					TutorialButtons( lPart, lPartType.Name + "[" + lPartKey + "]" );
					lParts.Add( lPart );
				}
				aValue = lParts;
				return true;
			}
			switch ( lKey )
			{
				case "GenericPopup.GenericButtonPrefab":
					aValue = ButtonTemplate( "GenericButton" );
					return true;
				case "GenericPopup.PresetData":
					aValue = PopupPresets( aField.FieldType );
					return true;
				case "MultiTabScreen.m_AvailableTabs":
					aValue = Tabs( aOwner, aField.FieldType.GetElementType() );
					return true;
				case "CardPreview.TutorialArrow":
					// What a lesson's marked card shows, the others hide: the holder of its arrow (TUTORIAL_BUTTONS).
					aValue = TemplateBuilder.Child( aOwner.gameObject, aField.Name );
					return true;
				case "TESTCorporationsLoader.ScrollContainerPrefab":
					// Named as a prefab, it is the container the cards are laid out in.
					aValue = TemplateBuilder.Child( aOwner.gameObject, aField.Name ).transform;
					return true;
			}
			return false;
		}

		/// <summary>
		/// Fills a card look set's list: an entry per key (an effect, action, requirement or
		/// victory point type) with the template of its look class, found by name among the classes
		/// deriving from the set's base (IncreaseResource: IncreaseResourceEffectUI). Keys without
		/// a look get no entry.
		/// </summary>
		public static void FillLookSet( ScriptableObject aSet, FieldInfo aList )
		{
			if ( !UI_SETS.TryGetValue( aSet.GetType().Name, out string lBase ) )
			{
				return;
			}
			Type lBaseType = GameTypes.Get( lBase );
			Type[] lLooks = GameTypes.Game.GetTypes().Where( t => lBaseType.IsAssignableFrom( t ) && !t.IsAbstract ).ToArray();
			Type lEntryType = aList.FieldType.GetGenericArguments()[ 0 ];
			FieldInfo[] lFields = TemplateBuilder.SerializedFields( lEntryType ).ToArray();
			FieldInfo lKey = lFields.First( f => f.FieldType.IsEnum );
			FieldInfo lTemplate = lFields.First( f => f.FieldType == typeof( GameObject ) );
			var lEntries = (IList)aList.GetValue( aSet );
			foreach ( object lValue in System.Enum.GetValues( lKey.FieldType ) )
			{
				string lName = lValue.ToString();
				Type lLook = UI_CLASSES.TryGetValue( lName, out string lClass ) ? GameTypes.Get( lClass )
					: lLooks.FirstOrDefault( t => t.Name.StartsWith( lName ) ) ?? lLooks.FirstOrDefault( t => lName.StartsWith( LookStem( t.Name ) ) );
				if ( lLook != null )
				{
					object lEntry = Activator.CreateInstance( lEntryType );
					lKey.SetValue( lEntry, lValue );
					lTemplate.SetValue( lEntry, TemplateBuilder.Prefab( lLook ).gameObject );
					lEntries.Add( lEntry );
				}
			}
		}

		/// <summary>A look class's name less its kind (IncreaseGlobalParamActionUI: IncreaseGlobalParam).</summary>
		private static string LookStem( string aClass )
		{
			foreach ( string lKind in new[] { "EffectReqUI", "ReqUI", "EffectUI", "ActionUI" } )
			{
				if ( aClass.EndsWith( lKind ) )
				{
					return aClass.Substring( 0, aClass.Length - lKind.Length );
				}
			}
			return aClass;
		}

		/// <summary>Runs before a component's fields are filled.</summary>
		public static void BeforeFill( Component aComponent )
		{
			if ( aComponent.GetType().Name == "ApplicationManager" )
			{
				// The online services' application object, awake before the version checker asks for it.
				Component lCore = TemplateBuilder.Child( aComponent.gameObject, "CoreApplication" ).AddComponent( GameTypes.Get( "TM_CoreApplication" ) );
				GameTypes.Set( lCore, "m_Configuration", TemplateBuilder.Asset( "NordadexConfiguration", "NordadexConfiguration" ) );
			}
		}

		/// <summary>Adds what the prefab held beside the reflected fields.</summary>
		public static void AfterFill( Component aComponent )
		{
			if ( GameTypes.Get( "BasePlayerResult" ).IsInstanceOfType( aComponent ) )
			{
				// A result row's parts fade as a group.
				aComponent.gameObject.AddComponent<CanvasGroup>();
			}
			TutorialButtons( aComponent, aComponent.GetType().Name );
			switch ( aComponent.GetType().Name )
			{
				case "BackgroundScreen":
					// The intro: its events play the sounds, then hand over to the main menu.
					aComponent.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(
						new AnimationClip( "AppBoot", 3.5f,
							new AnimationEvent( 0f, "PlayIntroPad" ),
							new AnimationEvent( 0.3f, "PlayPlanetPan" ),
							new AnimationEvent( 1f, "PlaySplashText" ),
							new AnimationEvent( 1.5f, "PlayTerraformingText" ),
							new AnimationEvent( 2f, "PlayPlanetWhoosh" ),
							new AnimationEvent( 2.5f, "PlayMenuReveal" ),
							new AnimationEvent( 3f, "PlayMusic" ),
							new AnimationEvent( 3f, "OnIntroComplete" ) ),
						new AnimationClip( "Exit", 1f ),
						// Shown again (back from a game), the planet settles and the menu comes back.
						new AnimationClip( Animator.ENTRY_STATE, 0.5f, new AnimationEvent( 0.5f, "OnIntroComplete" ) ) );
					break;
				case "LoadingScreen":
					// The fade out: its end hides the screen.
					( (Animator)GameTypes.GetValue( aComponent, "m_RawImageAnimator" ) ).runtimeAnimatorController = new RuntimeAnimatorController(
						new AnimationClip( "FadeOut", 0.5f, new AnimationEvent( 0.5f, "OnFadeComplete" ) ) );
					break;
				case "GameCreationScreen":
					// A lost connection of an online game's creation hides this screen for the main menu.
					GameTypes.Set( (Component)GameTypes.GetValue( aComponent, "changeToMainMenuOnDisconnect" ), "screenToHide", aComponent );
					break;
				case "SettingScreen":
					SettingPanels( aComponent.gameObject );
					break;
				case "LoginScreen":
				case "ResetPasswordScreen":
					// The error text sits in a panel that is shown and hidden with it.
					( (Component)( GameTypes.GetValue( aComponent, "ErrorMessageText" ) ?? GameTypes.GetValue( aComponent, "errorMessageText" ) ) ).transform.SetParent( TemplateBuilder.Child( aComponent.gameObject, "ErrorPanel" ).transform, false );
					break;
				case "RatePopupScreen":
					Localized( TemplateBuilder.Child( aComponent.gameObject, "Message" ), "Popup/RateUs" );
					break;
				case "MainMenuScreen":
					// The solo button's label, localized as the prefab's label was.
					Localized( TemplateBuilder.Child( aComponent.gameObject, "SoloButtonLabel" ), "Menus/Solo" );
					break;
				case "DebugScreen":
					// The debug overlay stays over every screen and scene; the memory and the deck's
					// readouts sit beside its FPS counter.
					GameTypes.Set( aComponent, "PreventScreenDestruction", true );
					GameObject lMemory = TemplateBuilder.Child( aComponent.gameObject, "MemoryCounter" );
					lMemory.AddComponent<Text>();
					lMemory.AddComponent( GameTypes.Get( "MemoryCounter" ) );
					foreach ( string lReadout in new[] { "DebugRemaingCards", "DebugDiscardedCards" } )
					{
						TemplateBuilder.AddFilled( TemplateBuilder.Child( aComponent.gameObject, lReadout ), GameTypes.Get( lReadout ), 1 );
					}
					break;
				case "GameOptionScreen":
					// The top bar's buttons, each registering with the screen when it wakes.
					foreach ( string lType in new[] { "HamburgerButton", "LoggerButton", "ChatButton" } )
					{
						Component lButton = TemplateBuilder.AddFilled( TemplateBuilder.Child( aComponent.gameObject, lType ), GameTypes.Get( "GameOptionsButton" ), 1 );
						GameTypes.Set( lButton, "m_ButtonType", System.Enum.Parse( GameTypes.Field( lButton.GetType(), "m_ButtonType" ).FieldType, lType ) );
						GameTypes.Set( lButton, "m_GameOptionsScreen", aComponent );
					}
					break;
				case "BigCardPreview":
					// The effects' tooltip: a title and a text, localized.
					var lTooltip = (GameObject)GameTypes.GetValue( aComponent, "m_tooltipEffectsPanel" );
					Localized( TemplateBuilder.Child( lTooltip, "Title" ), "Tooltip/Card_Effect_title" );
					Localized( TemplateBuilder.Child( lTooltip, "Text" ), "Tooltip/Card_Effect" );
					// Hidden until the effects are pointed at: their trigger shows it, over the card view's black overlay.
					lTooltip.SetActive( false );
					Component lTrigger = TemplateBuilder.AddFilled( (GameObject)GameTypes.GetValue( aComponent, "m_EffectsPanel" ), GameTypes.Get( "TooltipTrigger" ), 1 );
					GameTypes.Set( lTrigger, "TooltipPanel", lTooltip );
					GameTypes.Set( lTrigger, "bypassBlackOverlay", true );
					// The flavor text sits in a panel hidden with it.
					( (Component)GameTypes.GetValue( aComponent, "m_TxtFlavorText" ) ).transform.SetParent( TemplateBuilder.Child( aComponent.gameObject, "Flavor" ).transform, false );
					break;
				case "HUD_PlayerTabs":
					// The tabs stand in a vertical layout, each a layout element the reorder lifts out.
					( (Transform)GameTypes.GetValue( aComponent, "PlayerContainer" ) ).gameObject.AddComponent<VerticalLayoutGroup>();
					break;
				case "HUD_PlayerTab":
					aComponent.gameObject.AddComponent<LayoutElement>();
					// Its tutorial arrows point at the tab and at its button.
					GameTypes.Set( ( (GameObject)GameTypes.GetValue( aComponent, "TutorialArrow" ) ).GetComponent( GameTypes.Get( "TutorialArrow" ) ), "ArrowType", GameTypes.Enum( "ETutorialArrow", "PlayerTab" ) );
					GameTypes.Set( TemplateBuilder.AddFilled( (GameObject)GameTypes.GetValue( aComponent, "TutorialArrow2" ), GameTypes.Get( "TutorialArrow" ), 1 ), "ArrowType", GameTypes.Enum( "ETutorialArrow", "PlayerTabButton" ) );
					break;
				case "CorporationCard":
					// Its arrows wait hidden: the card shows them on the beginner corporation in a lesson.
					( (GameObject)GameTypes.GetValue( aComponent, "TutorialArrows" ) ).SetActive( false );
					break;
				case "HUD_GlobalParameterBar":
					// The slider and its gain highlight span their parameter's range in the game data, as the prefabs' did.
					var lDataSet = (TM_GameDataSet)AssetLoader.Load( "TM_GameDataSet", "Data/GameDataSet.json" );
					LorvaTor.TM_GlobalResourceData lRange = aComponent.name == "OxygenBar" ? lDataSet.OxygenData : lDataSet.TemperatureData;
					foreach ( string lField in new[] { "GlobalParameterSlider", "GainHighlightSlider" } )
					{
						var lSlider = (UnityEngine.UI.Slider)GameTypes.GetValue( aComponent, lField );
						lSlider.minValue = lRange.MinValue;
						lSlider.maxValue = lRange.MaxValue;
					}
					break;
				case "HorseRace":
				case "HorseRaceMobile":
					// The winner's title and the categories fade as groups.
					( (Component)GameTypes.GetValue( aComponent, "TxtWinnerTitle" ) ).gameObject.AddComponent<CanvasGroup>();
					( (Component)GameTypes.GetValue( aComponent, "CategoryLayoutGroup" ) ).gameObject.AddComponent<CanvasGroup>();
					// The scores race in the rules' order, each category in under two seconds.
					var lOrder = (IList)GameTypes.GetValue( aComponent, "AnimationOrder" );
					foreach ( string lScore in new[] { "TerraFormingScore", "MilestonesScore", "AwardsScore", "GreeneriesScore", "CitiesScore", "VictoryPoints" } )
					{
						lOrder.Add( GameTypes.Enum( "EScoreType", lScore ) );
					}
					GameTypes.Set( aComponent, "AnimationDelay", 0.5f );
					GameTypes.Set( aComponent, "AnimationDuration", 0.75f );
					GameTypes.Set( aComponent, "AnimationInterval", 0.25f );
					break;
				case "ActionPopup":
					// Each panel's animator sits on the panel: its Close clip ends in the panel's ClosePanel, which hides the popup.
					foreach ( string[] lPanel in new[] { new[] { "StandardProjects", "StandardProject" }, new[] { "Milestones", "Milestones" }, new[] { "Awards", "Awards" } } )
					{
						var lAnimator = ( (Component)GameTypes.GetValue( aComponent, lPanel[ 0 ] ) ).gameObject.AddComponent<Animator>();
						lAnimator.runtimeAnimatorController = new RuntimeAnimatorController( new AnimationClip( "Close", 0.5f, new AnimationEvent( 0.5f, "ClosePanel" ) ) );
						GameTypes.Set( aComponent, "m_Animator" + lPanel[ 1 ], lAnimator );
					}
					break;
				case "ActionPanelBase":
				case "MilestonesPanel":
				case "AwardsPanel":
					// The list's scrollbar, marked for the lessons' steps that scroll it.
					GameObject lBar = TemplateBuilder.Child( aComponent.gameObject, "Scrollbar" );
					lBar.AddComponent<Scrollbar>();
					GameTypes.Set( lBar.AddComponent( GameTypes.Get( "TutorialScrollbar" ) ), "ScrollbarType", GameTypes.Enum( "ETutorialScrollbarType", aComponent.GetType().Name == "ActionPanelBase" ? "StandardProject" : aComponent.GetType().Name.Replace( "Panel", "" ) ) );
					break;
				case "ChatController":
					// The chat's list keeps its newest line in view through its vertical scrollbar.
					( (ScrollRect)GameTypes.GetValue( aComponent, "ChatScrollRect" ) ).verticalScrollbar = TemplateBuilder.Child( aComponent.gameObject, "Scrollbar" ).AddComponent<Scrollbar>();
					break;
				case "SellPatentPopupScreen":
					// The price a card sits in a row, shown for a sale and hidden for a discard.
					( (Component)GameTypes.GetValue( aComponent, "CostEachText" ) ).transform.SetParent( TemplateBuilder.Child( aComponent.gameObject, "CostEach" ).transform, false );
					goto case "ViewPlayerCardsScreen";
				case "ViewPlayerCardsScreen":
					// Eight cards a page of the hand (on sale) or of the played cards, the pages of the view snapping.
					GameTypes.Set( aComponent, "NumCardsPerPage", 8 );
					if ( GameTypes.GetValue( aComponent, "ScrollRect" ) is ScrollRect lPages )
					{
						lPages.content = ( (Transform)GameTypes.GetValue( aComponent, "ScrollContainer" ) ).GetComponent<RectTransform>();
						lPages.gameObject.AddComponent( GameTypes.Get( "ScrollSnapRect" ) );
					}
					break;
				case "ExpandPlayerCardsScreen":
					// The cards are the pages of its snapping rect, each page it rests on the card shown.
					var lSnap = (Component)GameTypes.GetValue( aComponent, "ScrollSnapRect" );
					lSnap.GetComponent<ScrollRect>().content = ( (Transform)GameTypes.GetValue( aComponent, "ScrollContainer" ) ).GetComponent<RectTransform>();
					Event( lSnap, "OnPageChanged" ).AddPersistentListener( aComponent, "HandleOnCardChange" );
					break;
				case "HUD_PlayerTabResource":
					// A resource of the tray shows its tooltip when touched.
					TemplateBuilder.AddFilled( aComponent.gameObject, GameTypes.Get( "TooltipTrigger" ), 1 );
					break;
				case "AchievementPopup":
					// An achievement shows for three seconds, then leaves in one.
					GameTypes.Set( aComponent, "m_TimeActive", 3 );
					GameTypes.Set( aComponent, "m_TimeAnimeOut", 1 );
					break;
				case "HUD_PlayerTray":
					// So does the pile of played cards.
					TemplateBuilder.AddFilled( (GameObject)GameTypes.GetValue( aComponent, "m_UsedCards" ), GameTypes.Get( "TooltipTrigger" ), 1 );
					break;
				case "CardCostDecreaseController":
					// The panels' spacing for one, two or three resources to pay with.
					GameTypes.Set( aComponent, "m_LayoutSpacing", new float[ 3 ] );
					break;
				case "TextCycle":
					// The dots the playing indicator cycles through.
					GameTypes.Set( aComponent, "Values", new List<string> { ".", "..", "..." } );
					break;
				case "TM_TutorialManager":
					TutorialEvents( aComponent );
					break;
				case "AchievementManager":
					Listener( aComponent, "TutorialStepChangedEvent", "OnTutorialStepChanged" );
					break;
				case "TutorialScreen":
					Listener( aComponent, "TutorialStepChangedEvent", "OnTutorialStepChange" );
					TutorialPopups( aComponent );
					break;
				case "TM_AmplitudeManager":
					Listener( aComponent, "TutorialStepChangedEvent", "OnTutorialStepChange" );
					// The settings changes it logs, by the application manager's handlers' names.
					foreach ( string[] lEvent in Boot.SETTING_EVENTS.Where( e => aComponent.GetType().GetMethod( e[ 1 ] ) != null ) )
					{
						Listener( aComponent, lEvent[ 0 ], lEvent[ 1 ] );
					}
					foreach ( string[] lEvent in Boot.ANALYTICS_EVENTS )
					{
						Listener( aComponent, lEvent[ 0 ], lEvent[ 1 ], "Response" );
					}
					break;
				case "CrossPromoView":
					// The more-games page's opening and closing, logged by the analytics manager.
					Event( aComponent, "OpenShowcasePage" ).AddPersistentListener( Assets[ "CrossPromoOpenedEvent" ], "Raise" );
					Event( aComponent, "CloseShowcase" ).AddPersistentListener( Assets[ "CrossPromoClosedEvent" ], "Raise" );
					break;
				case "OptionScreen":
					// The contact button opens the support's questions, logged by the analytics manager.
					Button lSupport = TemplateBuilder.Child( aComponent.gameObject, "SupportButton" ).AddComponent<Button>();
					lSupport.onClick.AddPersistentListener( aComponent, "OnSupportButtonTriggered" );
					lSupport.onClick.AddPersistentListener( Assets[ "CustomerSupportEvent" ], "Raise" );
					break;
				case "TutorialArrow":
					// It hides itself between the steps it points in: the start's listener sits beside it; the end's goes with
					// it, as it shows in the tutorial's arrow container after the part it points at may have been hidden.
					Listener( aComponent, "TutorialStepStartEvent", "OnTutorialStepStart", "ResponseSender", aComponent.transform.parent.gameObject );
					Listener( aComponent, "TutorialStepEndEvent", "OnTutorialStepEnd" );
					break;
				case "ConsoleScreen":
					// Each change of the line updates the suggestions and the instances.
					( (InputField)GameTypes.GetValue( aComponent, "InputField" ) ).onValueChanged.AddPersistentListener( aComponent, "OnTextChanged" );
					break;
				case "LegalScreen":
					// Scrolling a page loads its next lines.
					( (Scrollbar)GameTypes.GetValue( aComponent, "TermsScrollbar" ) ).onValueChanged.AddPersistentListener( aComponent, "OnTermsScrollbarValueChanged" );
					( (Scrollbar)GameTypes.GetValue( aComponent, "PrivacyPolicyScrollbar" ) ).onValueChanged.AddPersistentListener( aComponent, "OnPrivacyPolicyScrollbarValueChanged" );
					break;
			}
		}

		#endregion

		#region Parts

		/// <summary>
		/// A child (of the holder given, else of the target) listening to the game event (an asset) that
		/// calls the target's handler with the event's sender and arguments.
		/// </summary>
		public static void Listener( Component aTarget, string aEvent, string aMethod, string aResponse = "ResponseSenderArgs", GameObject aHolder = null )
		{
			GameObject lObj = TemplateBuilder.Child( aHolder ?? aTarget.gameObject, aEvent + "Listener" );
			Component lListener = TemplateBuilder.AddFilled( lObj, GameTypes.Get( "LorvaTor.Events.GameEventListener" ), 1 );
			GameTypes.Set( lListener, "Event", Assets[ aEvent ] );
			Event( lListener, aResponse ).AddPersistentListener( aTarget, aMethod );
		}

		/// <summary>The tutorial screen's popups, one a place on screen, whose OK button moves the lesson on.</summary>
		private static void TutorialPopups( Component aScreen )
		{
			var lPopups = (IList)Activator.CreateInstance( GameTypes.Field( aScreen.GetType(), "m_Popups" ).FieldType );
			foreach ( string lType in new[] { "Centered", "Top", "Left", "Right" } )
			{
				Component lPopup = TemplateBuilder.AddFilled( TemplateBuilder.Child( aScreen.gameObject, lType + "Popup" ), GameTypes.Get( "TutorialPopup" ), 1 );
				( (Button)GameTypes.GetValue( lPopup, "m_BtnOk" ) ).onClick.AddPersistentListener( aScreen, "OnButtonTriggeredHandler" );
				object lEntry = Activator.CreateInstance( GameTypes.Get( "PopupByType" ) );
				GameTypes.Set( lEntry, "PopupType", GameTypes.Enum( "ETutorialPopupType", lType ) );
				GameTypes.Set( lEntry, "Popup", lPopup );
				lPopups.Add( lEntry );
			}
			GameTypes.Set( aScreen, "m_Popups", lPopups );
		}

		/// <summary>Marks the part's buttons that the lessons' steps name (TutorialButton), a button added where the prefab's sat on an object or group.</summary>
		private static void TutorialButtons( Component aPart, string aKey )
		{
			foreach ( string[] lEntry in TUTORIAL_BUTTONS.Where( e => e[ 0 ] == aKey ) )
			{
				// A button no field holds is a child of that name.
				object lValue = lEntry[ 1 ].Length == 0 ? aPart : GameTypes.Field( aPart.GetType(), lEntry[ 1 ] ) == null ? TemplateBuilder.Child( aPart.gameObject, lEntry[ 1 ] ) : GameTypes.GetValue( aPart, lEntry[ 1 ] );
				GameObject lObj = lValue as GameObject ?? ( (Component)lValue ).gameObject;
				if ( lEntry.Length > 3 )
				{
					Component lArrow = TemplateBuilder.AddFilled( TemplateBuilder.Child( lObj, "TutorialArrow" ), GameTypes.Get( "TutorialArrow" ), 1 );
					GameTypes.Set( lArrow, "ArrowType", GameTypes.Enum( "ETutorialArrow", lEntry[ 3 ] ) );
				}
				// A part an arrow points at, no button.
				if ( lEntry[ 2 ].Length == 0 )
				{
					continue;
				}
				if ( lObj.GetComponent<Button>() == null )
				{
					lObj.AddComponent<Button>();
				}
				Component lMark = lObj.AddComponent( GameTypes.Get( "TutorialButton" ) );
				GameTypes.Set( lMark, "ButtonType", GameTypes.Enum( "ETutorialButtonType", lEntry[ 2 ] ) );
				// Its group keeps it locked while a step allows another, whatever the game sets on the button.
				GameTypes.Set( lMark, "CanvasGroup", lObj.GetComponent<CanvasGroup>() ?? lObj.AddComponent<CanvasGroup>() );
			}
		}

		/// <summary>The UnityEvent field of that name on the component.</summary>
		private static UnityEventBase Event( Component aComponent, string aField )
		{
			return (UnityEventBase)GameTypes.GetValue( aComponent, aField );
		}

		/// <summary>
		/// The tutorial's step events: the tutorial, its step and its step jumps call each other,
		/// the manager follows the steps, and the step events are raised as game events for the
		/// listeners of other prefabs (achievements, the tutorial screen).
		/// </summary>
		private static void TutorialEvents( Component aManager )
		{
			var lTutorial = (Component)GameTypes.GetValue( aManager, "TutorialBehaviour" );
			Component lStep = TemplateBuilder.AddFilled( TemplateBuilder.Child( aManager.gameObject, "TutorialStepBehaviour" ), GameTypes.Get( "TM_TutorialStepBehaviour" ), 1 );
			Component lJump = TemplateBuilder.AddFilled( TemplateBuilder.Child( aManager.gameObject, "TutorialStepJumpBehaviour" ), GameTypes.Get( "LorvaTor.TutorialModule.TutorialStepJumpBehaviour" ), 1 );

			Event( lTutorial, "TutorialStepChangeEvent" ).AddPersistentListener( lStep, "OnTutorialStepChanged" );
			Event( lTutorial, "TutorialStepChangeEvent" ).AddPersistentListener( aManager, "OnTutorialStepChanged" );
			Event( lTutorial, "TutorialStepChangeEvent" ).AddPersistentListener( Assets[ "TutorialStepChangedEvent" ], "Raise" );
			Event( lStep, "TutorialStepStartEvent" ).AddPersistentListener( lJump, "OnTutorialStepStart" );
			Event( lStep, "TutorialStepStartEvent" ).AddPersistentListener( Assets[ "TutorialStepStartEvent" ], "Raise" );
			// The jumps and the other prefabs (arrows) let go of the ending step before the tutorial moves to the next.
			Event( lStep, "TutorialStepEndEvent" ).AddPersistentListener( lJump, "OnTutorialStepEnd" );
			Event( lStep, "TutorialStepEndEvent" ).AddPersistentListener( Assets[ "TutorialStepEndEvent" ], "Raise" );
			Event( lStep, "TutorialStepEndEvent" ).AddPersistentListener( lTutorial, "OnTutorialStepEnd" );
			Event( lJump, "TutorialStepJumpSatisfiedEvent" ).AddPersistentListener( lTutorial, "OnTutorialStepJumpIsSatisfied" );
		}

		/// <summary>A template of a button with a label (the popup's extra buttons).</summary>
		private static GameObject ButtonTemplate( string aName )
		{
			GameObject lButton = TemplateBuilder.NewTemplate( aName );
			lButton.AddComponent<Button>();
			TemplateBuilder.Child( lButton, "Text" ).AddComponent<TextMeshProUGUI>();
			return lButton;
		}

		/// <summary>One entry per popup preset: the default buttons it shows.</summary>
		private static IList PopupPresets( Type aListType )
		{
			var lList = (IList)Activator.CreateInstance( aListType );
			Type lEntryType = aListType.GetGenericArguments()[ 0 ];
			Type lDataType = GameTypes.Get( "LorvaTor.ScreenModule.GenericPopupData" );
			foreach ( string lPreset in System.Enum.GetNames( GameTypes.Get( "EGenericPopupPreset" ) ) )
			{
				object lData = Activator.CreateInstance( lDataType );
				TemplateBuilder.FillPlain( lData );
				// A lone answer is the OK button: the code hands its callback to OkButtonCallback.
				GameTypes.Set( lData, "UseDefaultYesButton", lPreset.Contains( "Yes" ) && lPreset != "YesOnly" );
				GameTypes.Set( lData, "UseDefaultOkButton", lPreset == "YesOnly" );
				GameTypes.Set( lData, "UseDefaultNoButton", lPreset.Contains( "No" ) && lPreset != "NoButtons" );
				GameTypes.Set( lData, "UseDefaultCloseButton", lPreset.Contains( "Cancel" ) );
				object lEntry = Activator.CreateInstance( lEntryType );
				GameTypes.Set( lEntry, "Preset", GameTypes.Enum( "EGenericPopupPreset", lPreset ) );
				GameTypes.Set( lEntry, "PopupData", lData );
				lList.Add( lEntry );
			}
			return lList;
		}

		/// <summary>The tabs of a tab screen: a header button and a content page with its text.</summary>
		private static Array Tabs( Component aOwner, Type aTabType )
		{
			Array lTabs = Array.CreateInstance( aTabType, RULE_TABS.Length );
			for ( int i = 0; i < RULE_TABS.Length; i++ )
			{
				object lTab = Activator.CreateInstance( aTabType );
				GameObject lHeader = TemplateBuilder.Child( aOwner.gameObject, "Tab" + i );
				GameTypes.Set( lTab, "TabHeader", lHeader.AddComponent<Button>() );
				GameObject lContent = TemplateBuilder.Child( aOwner.gameObject, "Page" + i );
				Localized( lContent, RULE_TABS[ i ] );
				GameTypes.Set( lTab, "Content", lContent );
				lTabs.SetValue( lTab, i );
			}
			return lTabs;
		}

		/// <summary>A text localized by the game's localization component (its term set as in the prefab).</summary>
		public static void Localized( GameObject aObj, string aTerm )
		{
			// The prefab's own text stays where the terms table has no entry.
			aObj.AddComponent<TextMeshProUGUI>().text = aTerm;
			// The prefab's localization component, its term serialized (mTerm).
			Component lLocalize = aObj.AddComponent<I2.Loc.Localize>();
			GameTypes.Set( lLocalize, "mTerm", aTerm );
		}

		/// <summary>
		/// The setting screen's panels: two volume sliders, three toggles and the animation speed
		/// picker, each joined to its settings event.
		/// </summary>
		private static void SettingPanels( GameObject aScreen )
		{
			Slider( aScreen, "SoundVolume", "SoundVolumeEvent", "SoundVolumeReleaseEvent" );
			Slider( aScreen, "MusicVolume", "MusicVolumeEvent", "MusicVolumeReleaseEvent" );
			Toggle( aScreen, "DisableConfirm", "DisableConfirmEvent" );
			Toggle( aScreen, "AutomaticallyEndTurn", "AutomaticallyEndTurnEvent" );
			Toggle( aScreen, "EnablePlanetShift", "EnablePlanetShiftEvent" );
			AnimationSpeed( aScreen );
		}

		private static void Slider( GameObject aScreen, string aName, string aEvent, string aReleaseEvent )
		{
			Type lPanelType = GameTypes.Get( "SliderSettingPanel" );
			GameObject lObj = TemplateBuilder.Child( aScreen, aName );
			Component lPanel = lObj.AddComponent( lPanelType );
			var lSlider = TemplateBuilder.Child( lObj, "m_Slider" ).AddComponent<UnityEngine.UI.Slider>();
			lSlider.onValueChanged.AddPersistentListener( lPanel, "OnValueChanged" );
			GameTypes.Set( lPanel, "m_Slider", lSlider );
			GameTypes.Set( lPanel, "OnChangeEvent", Assets[ aEvent ] );
			GameTypes.Set( lPanel, "OnChangeWhenReleasedEvent", Assets[ aReleaseEvent ] );
		}

		private static void Toggle( GameObject aScreen, string aName, string aEvent )
		{
			Type lPanelType = GameTypes.Get( "ToggleSettingPanel" );
			GameObject lObj = TemplateBuilder.Child( aScreen, aName );
			Component lPanel = lObj.AddComponent( lPanelType );
			GameTypes.Set( lPanel, "m_ToggleAnimator", TemplateBuilder.Child( lObj, "m_ToggleAnimator" ).AddComponent<Animator>() );
			GameTypes.Set( lPanel, "OnChangeEvent", Assets[ aEvent ] );
		}

		private static void AnimationSpeed( GameObject aScreen )
		{
			Type lPanelType = GameTypes.Get( "AnimationSpeedSettingPanel" );
			GameObject lObj = TemplateBuilder.Child( aScreen, "AnimationSpeed" );
			Component lPanel = TemplateBuilder.AddFilled( lObj, lPanelType, 1 );
			var lList = (IList)GameTypes.GetValue( lPanel, "m_AnimationSpeedPanelList" );
			foreach ( ScriptableObject lSpeed in (IEnumerable)GameTypes.GetValue( Assets[ "AnimationSpeedList" ], "List" ) )
			{
				GameObject lSpeedObj = TemplateBuilder.Child( lObj, lSpeed.name );
				Component lSpeedPanel = lSpeedObj.AddComponent( GameTypes.Get( "HUD_AnimationSpeedPanel" ) );
				GameTypes.Set( lSpeedPanel, "m_AnimationSpeedFactor", lSpeed );
				lSpeedObj.AddComponent<TextMeshProUGUI>().text = lSpeed.name;
				lList.Add( lSpeedPanel );
			}
			var lEvent = (UnityEventBase)GameTypes.GetValue( lPanel, "SettingsAnimationSpeedFactorChangedEvent" );
			lEvent.AddPersistentListener( Assets[ "AnimationSpeedEvent" ], "Raise" );
		}

		#endregion
	}
}
