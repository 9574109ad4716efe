/*
 * Asset holding the corporation definitions, with a lookup by type and a way to list the
 * corporation types that a set of decks enables.
 */
using System.Collections.Generic;
using UnityEngine;
using LorvaTor;

public class TM_CorporationDataSet : ScriptableObject
{
    public List<TM_CorporationDataInfo> CorporationsDataInfo = new List<TM_CorporationDataInfo>();
    
    public TM_CorporationDataInfo GetDataInfoByCorporationType( ECorporationType aCorporation )
    {
        // Returns the first entry whose resolved CorporationType matches, or null when none does.
        return CorporationsDataInfo.Find(c => c.CorporationType == aCorporation);
    }

    public List<ECorporationType> GetCorporations(List<CorporationDeck> aCorporationDecks)
    {
        List<ECorporationType> corporationList = new List<ECorporationType>();

        System.Collections.IList corporationTypes = System.Enum.GetValues(typeof(ECorporationType));
        // Walks the decks in order and, within each deck, the enum members in declaration order.
        // It adds every member for which the deck's Corporations value reports HasOffsetFlag. A
        // type enabled by two decks is added twice.
        for (int i = 0; i < aCorporationDecks.Count; i++) {
            CorporationDeck nextCorporation = aCorporationDecks[i];

            for (int o = 0; o < corporationTypes.Count; o++) {
                ECorporationType nextCorporationType = (ECorporationType)corporationTypes[o];

                if (nextCorporation.Corporations.HasOffsetFlag(nextCorporationType)) {
                    corporationList.Add(nextCorporationType);
                }
            }
        }

        return corporationList;
    }
};
