/*
 * Decision interface for a player agent. Most Select methods receive the available choices and
 * return the pick through a callback, so the answer can arrive later. SelectDraftCard instead
 * receives the draft event and a card count, and HandleLastPlantConversion takes nothing.
 */
using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public interface ITerraformingMarsAgent
{
    void SelectAction               (Action<PlayerAction> aCallback);
    void SelectCorporation          (List<ECorporationType> aAvailableCorporations, Action<ECorporationType> aCallback);
    void SelectCardsToKeep          (List<int> aAvailableCards, Action<List<int>> aCallback);
    void SelectPlantConversion      (Action<List<int>> aCallback);
    void SelectDraftCard            (DraftCardEvent aDraftCardEvent, int aCardCountToSelect);
    void HandleLastPlantConversion  ();
}
