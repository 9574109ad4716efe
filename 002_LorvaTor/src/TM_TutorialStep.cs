/*
 * Holds the per-step settings a tutorial step carries: popup text keys and visibility, game pause,
 * input blocking, tile and card restrictions, arrow type, and scripted resource changes.
 * TM_TutorialStepBehaviour reads these when a step is entered and exited, TutorialPopup uses the
 * text fields, and TM_TutorialManager scans the card fields to build the forced card list. Timing
 * fields are written at run time by the behaviour.
 */
using System.Collections.Generic;
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using LorvaTor.LoggerModule;
using UnityEngine;
using UnityEngine.UI;

public class TM_TutorialStep : TutorialStep
{
    [HideInInspector]
    public bool PauseGameFlowOnStep;

    [HideInInspector]
    public float StepStartTime;
    [HideInInspector]
    public float StepEndTime;
    [HideInInspector]
    public float StepTotalTime;

    [HideInInspector]
    public string AmplitudeStepID;

    [HideInInspector]
    public bool ResInc_Use;
    [HideInInspector]
    public int ResInc_CardID = -1;    // only works for regular resource, not production
    [HideInInspector]
    public bool ResInc_ForceSetRes;
    [HideInInspector]
    public int ResInc_TargetPlayerID;
    [HideInInspector]
    public bool ResInc_IsProd;
    [HideInInspector]
    public EResourceType ResInc_Type;
    [HideInInspector]
    public int ResInc_Quantity;

    [HideInInspector]
    public ETutorialPopupType PopupType;

    [HideInInspector]
    public bool ShowTitle;
    [HideInInspector]
    public string TitleTermId;
        
    [HideInInspector]
    public bool OverrideForMobile;
    [HideInInspector]
    public ETutorialPopupType MobilePopupType;
    [HideInInspector]
    public string MobileMessageTermId;

    [HideInInspector]
    public bool ShowMessage = true;
    [HideInInspector]
    public string MessageTermId;

    [HideInInspector]
    public bool ShowButton;
    [HideInInspector]
    public string ButtonLabelTermId = "Menus/OK";

    [HideInInspector]
    public bool ForceTilePosition;
    [HideInInspector]
    public List<int> ForcedTilePositions = new List<int>();

    [HideInInspector]
    public bool BlockUIButtons;
    [HideInInspector]
    public bool ActivateBlocker;
    [HideInInspector]
    public bool UseBlackOpacity;  // whether the blocker background should be clear or black
    [HideInInspector]
    public List<Button> DisabledButtons;
    [HideInInspector]
    public ETutorialButtonType AllowedButton = ETutorialButtonType.None;

    //#############################################################################
    // for forcing the player to select a specific card from the available card list
    [HideInInspector]
    public bool SpecificCardSelection;
    [HideInInspector]
    public List<int> AvailableCardIds = new List<int>(); // a.k.a AvailableCardList
    [HideInInspector]
    public List<int> SelectableCardIds = new List<int>(); // akin to AvailableCardList, but could be empty...
    [HideInInspector]
    public List<int> SelectedAvailableCardIds = new List<int>();

    //#############################################
    // used by TutorialArrow to display arrows
    [HideInInspector]
    public ETutorialArrow ArrowType;

    //#############################################
    // to make the blue player select specific card
    [HideInInspector]
    public int ForcedBluePlayerActionID = -1;

    //#############################################
    [HideInInspector]
    public bool HideHUDBlackOverlay;

    //#############################################
    [HideInInspector]
    public bool CloseScreen;
    [HideInInspector]
    public EScreen ScreenToClose;

    [HideInInspector]
    public bool SkipActionConfirmation;

    //#############################################
    [HideInInspector]
    public int ForcedActionMultipleChoiceIndex = -1;

    //#############################################
    // this is strictly cosmetic; doesn't disable gameplay
    [HideInInspector]
    public bool HighlightTile;
    /// <summary>
    /// Only meaningful when HighlightTile is set.
    /// </summary>
    [HideInInspector]
    public Vector3 TilePosition;
}
