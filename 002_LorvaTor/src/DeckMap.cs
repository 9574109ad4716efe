/*
 * Asset holding the card and corporation decks, with helpers to resolve decks by ID, collect the
 * decks that contain given card IDs, and draw a random set of card IDs. GetUsedDecks and
 * GetDecksFromCardsUsed produce deck lists that GetCards can draw from, and GetDecksUsedString
 * turns such a list into text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LorvaTor;

public class DeckMap : ScriptableObject
{
    public List<CardDeck> CardDecks = new List<CardDeck>();

    public List<CorporationDeck> CorporationDecks = new List<CorporationDeck>();

    public CardDeck GetCardDeckById(ECardDeckId aDeckID)
    {
        if (CardDecks.Exists(i => i.DeckId == aDeckID))
        {
            return CardDecks.Find(i => i.DeckId == aDeckID);
        }
        return null;
    }

    public CorporationDeck GetCorporationDeckById(ECorporationDeckId aDeckID)
    {
        if (CorporationDecks.Exists(i => i.DeckId == aDeckID))
        {
            return CorporationDecks.Find(x => x.DeckId == aDeckID);
        }
        return null;
    }

    public List<CorporationDeck> GetUsedCorporationDecks(List<ECorporationDeckId> aCorporationDeckIds)
    {
        List<CorporationDeck> usedCorporationDecks = new List<CorporationDeck>();

        foreach (var corpId in aCorporationDeckIds)
        {
            // An unknown ID adds a null entry rather than being skipped, so the result has one
            // entry per requested ID, in request order.
            usedCorporationDecks.Add(GetCorporationDeckById(corpId));
        }

        return usedCorporationDecks;
    }

    public List<int> GetCards(List<CardDeck> aUsedDecks, int aNumbCardsToGet)
    {
        List<int> cards = new List<int>();
        foreach (CardDeck deck in aUsedDecks)
        {
            cards.AddRange(deck.CardIds);
        }

        // An out-of-range count falls back to zero, not to the pool size. Asking for 10 cards from
        // a pool of 8 therefore returns an empty list.
        if (aNumbCardsToGet < 0 || aNumbCardsToGet > cards.Count)
        {
            aNumbCardsToGet = 0;
        }
        // The combined pool is shuffled with the game's local random generator, and the first
        // count IDs are returned. IDs present in several decks stay duplicated in the pool.
        RandomGeneratorService random = GameManager.Instance.Game.GetRandomGeneratorService();
        cards.ShuffleRandom(random.LocalRandom);
        return cards.GetRange(0, aNumbCardsToGet);
    }

    public List<CardDeck> GetDecksFromCardsUsed(int[] aCardIds)
    {
        List<CardDeck> decksFound = new List<CardDeck>();
        TM_CardData card = null;

        // Each card ID is checked against the decks in list order and credited only to the first
        // deck containing it. Each deck appears once in the result, in the order it was first
        // found.
        for (int i = 0; i < aCardIds.Length; i++)
        {
            int id = aCardIds[i];
            foreach (CardDeck deck in CardDecks)
            {
                if (deck != null)
                {
                    card = deck.GetCardByCardID(id);
                    if (card != null)
                    {
                        if (!decksFound.Contains(deck))
                        {
                            decksFound.Add(deck);
                        }
                        break;
                    }
                }
            }
        }
        return decksFound;
    }

    public List<CardDeck> GetUsedDecks(List<ECardDeckId> aCardDeckIds)
    {
        List<CardDeck> usedCardDecks = new List<CardDeck>();

        foreach (var deckId in aCardDeckIds)
        {
            usedCardDecks.Add(GetCardDeckById(deckId));
        }

        return usedCardDecks;
    }

    public string GetDecksUsedString(List<CardDeck> aDecksUsed)
    {
        string decksToUse = string.Empty;

        foreach (CardDeck deck in aDecksUsed)
        {
            // Every deck ID is followed by a comma, including the last one, so two decks give
            // "X,Y,".
            decksToUse += deck.DeckId.ToString() + ",";

        }
        return decksToUse;
    }
}
