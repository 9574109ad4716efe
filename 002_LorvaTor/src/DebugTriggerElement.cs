/*
 * UI row for a one-shot cheat: it shows the cheat's title, and each press calls the cheat method
 * with no arguments through InvokeMethod(null).
 */
using UnityEngine;

public class DebugTriggerElement : DebugElement
{
    #region Fields

    [SerializeField]
    private TMPro.TextMeshProUGUI TitleText;

    #endregion

    #region Properties

    public override EDebugType Type
    {
        get { return EDebugType.Trigger; }
    }

    #endregion


    #region Methods

    public override void Initialize()
    {
        TitleText.text = DebugAttribute.Title;
    }

    #endregion


    #region Callbacks

    public void OnDebugElementTrigger()
    {
        InvokeMethod(null);
    }

    #endregion
}
