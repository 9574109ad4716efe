/*
 * Lists card ids for one deck. GetCardByCardID looks cards up in the global card data set without
 * checking this list.
 */
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;

[System.Serializable]
public class CardDeck : ScriptableObject
{
    public ECardDeckId DeckId;
    public List<int> CardIds = new List<int>();

    public TM_CardData GetCardByCardID(int aCardId)
    {
        return GameManager.Instance.DataSet.CardDataSet.GetCardById(aCardId);
    }
}
