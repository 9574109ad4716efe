/*
 * Renders a global-parameter requirement as a min/max prefix, the threshold value with its unit,
 * and the parameter's icon. Small cards use a compact comparison sign in rich text, while other
 * cards use a localized word.
 */
using TMPro;
using UnityEngine;

public class GlobalParameterValueReqUI : BaseCardRequirementUI
{
    [SerializeField]
    private TextMeshProUGUI m_TxtGlobalParameterText;
    [SerializeField]
    private CardGlobalParamUI m_CardGlobalParamUI;
    [SerializeField]
    private bool m_IsSmallCard;

    #region Public Methods

    public override void ConfigureCardRequirementUI(TM_CardRequirement aCardRequirement)
    {
        // A requirement of another type leaves both the text and the icon untouched.
        var globalParameterRequirement = aCardRequirement as GlobalParameterRequirement;
        if (globalParameterRequirement == null)
        {
            return;
        }
        // m_IsSmallCard, set per prefab, is passed as the abbreviation flag.
        var prefix = GetGlobalParameterPrefix(globalParameterRequirement, m_IsSmallCard);

        // Ocean shows the bare value, oxygen appends %, and temperature appends °C; any other
        // parameter leaves the text as it was but still sets the icon.
        switch (globalParameterRequirement.GlobalParameter)
        {
            case EGlobalParameter.OceanLevel:
                m_TxtGlobalParameterText.text = prefix + " " + globalParameterRequirement.Value;
                break;
            case EGlobalParameter.OxygenLevel:
                m_TxtGlobalParameterText.text = prefix + " " + globalParameterRequirement.Value + "%";
                break;
            case EGlobalParameter.TemperatureLevel:
                m_TxtGlobalParameterText.text = prefix + " " + globalParameterRequirement.Value + "°C";
                break;
        }
        m_CardGlobalParamUI.SetGlobalParamImage(globalParameterRequirement.GlobalParameter);
    }

    #endregion

    #region Private Methods
    private string GetGlobalParameterPrefix(GlobalParameterRequirement aGlobalParameterRequirement, bool aIsAbbreviated)
    {
        var prefix = string.Empty;

        if (aGlobalParameterRequirement.MustBeHigher)
        {
            if (aIsAbbreviated)
            {
                // TextMeshPro rich text that draws the sign at 125% of the font size.
                prefix = "<size=125%>>=</size>";
            }
            else
            {
                // MustBeHigher selects the Menus/Min key, and its absence selects Menus/Max.
                prefix = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("Menus/Min");
            }
        }
        else
        {
            if (aIsAbbreviated)
            {
                prefix = "<size=125%><=</size>";
            }
            else
            {
                prefix = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("Menus/Max");
            }
        }
        return prefix;
    }

    #endregion
}
