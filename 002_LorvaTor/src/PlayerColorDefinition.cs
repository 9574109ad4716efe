/*
 * Holds one player color's main and highlight colors, plus the localization key for its display
 * name.
 */
using System;
using LorvaTor.Localization;
using UnityEngine;

[Serializable]
public class PlayerColorDefinition {

    public EPlayerColor ColorId { get; private set; }

    public Color MainColor;
    public Color HighlightColor;
    public string LocalizationId;

    public PlayerColorDefinition(EPlayerColor aColorId) {
        ColorId = aColorId;
    }

    public string GetLocalizedName(bool aIsNameColored = true) {
        string colorName = LocalizationInterface.GetLocalizedText(LocalizationId);

        if (aIsNameColored) {
            // Wraps the name in a rich-text color tag. For example, an opaque pure red MainColor
            // gives the hex FF0000FF.
            colorName = "<color=#" + ColorUtility.ToHtmlStringRGBA(MainColor) + ">" + colorName + "</color>";
        }

        return colorName;
    }
}
