/*
 * Asset that stores the player and card color definitions and looks them up by enum value, or, for
 * player colors, by list index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ColorBank : ScriptableObject {

    [Tooltip("Contains player color data for each player color type.")]
    public List<PlayerColorDefinition> PlayerColorDefinitions;

    [Tooltip("Contains card color data for each card color type.")]
    public List<CardColorDefinition> CardColorDefinitions;

    /// <summary>
    /// Seeds one definition for each enum value, in enum order, so a new asset starts with an entry
    /// for every color, EPlayerColor.None included.
    /// </summary>
    public ColorBank() {
        PlayerColorDefinitions = new List<PlayerColorDefinition>();
        foreach (EPlayerColor playerColor in Enum.GetValues(typeof(EPlayerColor))) {
            PlayerColorDefinitions.Add(new PlayerColorDefinition(playerColor));
        }

        CardColorDefinitions = new List<CardColorDefinition>();
        foreach (ECardColor cardColor in Enum.GetValues(typeof(ECardColor))) {
            CardColorDefinitions.Add(new CardColorDefinition(cardColor));
        }
    }

    public EPlayerColor GetPlayerColorTypeAt(int aIndex) {
        // An index that is negative or past the end returns EPlayerColor.None instead of throwing.
        if (aIndex < 0 || aIndex >= PlayerColorDefinitions.Count) {
            return EPlayerColor.None;
        }

        return PlayerColorDefinitions[aIndex].ColorId;
    }

    public PlayerColorDefinition GetPlayerColorDefinition(EPlayerColor aColor) {
        // List.Find returns the first definition with that color, or null when none matches.
        return PlayerColorDefinitions.Find(definition => definition.ColorId == aColor);
    }

    public CardColorDefinition GetCardColorDefinition(ECardColor aColor) {
        // Same lookup as for player colors: the first match, or null.
        return CardColorDefinitions.Find(definition => definition.ColorId == aColor);
    }

}
