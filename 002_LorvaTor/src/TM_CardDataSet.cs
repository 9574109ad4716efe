/*
 * Asset holding the cards. GetCardById returns the first card with that CardId, or null when none
 * matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class TM_CardDataSet : ScriptableObject
{
    [SerializeField]
    public List<TM_CardData> Cards = new List<TM_CardData>();

    public TM_CardData GetCardById(int aCardId)
    {
        return Cards.Find(x => x.CardId == aCardId);
    }
}
