/*
 * Holds the main and highlight colors for one card color, fixed to its ECardColor when
 * constructed.
 */
using System;
using UnityEngine;

[Serializable]
public class CardColorDefinition {

    public ECardColor ColorId { get; private set; }

    public Color MainColor;
    public Color HighlightColor;

    public CardColorDefinition(ECardColor aColorId) {
        ColorId = aColorId;
    }

}
