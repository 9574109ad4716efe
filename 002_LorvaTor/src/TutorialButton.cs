using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using LorvaTor.LoggerModule;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks a button so step locking can recognize it and leave it usable when allowed.
/// </summary>
public class TutorialButton : MonoBehaviour
{
    public ETutorialButtonType ButtonType;

    // Used for Pause, Menu and Quit Game buttons
    public bool AlwaysKeep;

    /// <summary>
    /// When set, locking and unlocking also toggle this group's interactable flag along with the
    /// button.
    /// </summary>
    public CanvasGroup CanvasGroup;
}
