/*
 * At Awake, instantiates one corporation card under the scroll container for each entry of the
 * corporation data set and initializes it with that entry's corporation type.
 */
using UnityEngine;
using System.Collections.Generic;

public class TESTCorporationsLoader : MonoBehaviour
{
    public TM_CorporationDataSet CorporationDataSet;
    public GameObject CorporationCardPrefab;
    public Transform ScrollContainerPrefab;


    private void Awake()
    {
        SetupCorporations(CorporationDataSet.CorporationsDataInfo);
    }

    void SetupCorporations(List<TM_CorporationDataInfo> aCorporationTypes)
    {
        for (int i = 0; i < aCorporationTypes.Count; i++)
        {
            // ScrollContainerPrefab serves as the parent Transform; an empty list creates nothing.
            GameObject corporationGO = GameObject.Instantiate(CorporationCardPrefab, ScrollContainerPrefab.transform);

            CorporationCard corporationCard = corporationGO.GetComponent<CorporationCard>();
            ECorporationType corporationType = aCorporationTypes[i].CorporationType;

            corporationCard.Initialize(corporationType);
        }
    }
}
