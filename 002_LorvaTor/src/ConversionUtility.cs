/*
 * Looks up the localized log labels for plant and heat conversions through the localization
 * interface, one key per resource.
 */
using TMPro;
using LorvaTor.Localization;

public static class ConversionUtility
{
    public static string GetPlantConversionLogLocalizedText()
    {
        return LocalizationInterface.GetLocalizedText("Log/PlantConversion");
    }

    public static string GetHeatConversionLogLocalizedText()
    {
        return LocalizationInterface.GetLocalizedText("Log/HeatConversion");
    }
}
