/*
 * Serializable starting amount and starting production of one resource for a corporation. The
 * resource is kept as an integer and resolved to an EResourceType on each read. MegaCredit is
 * returned when the number matches no member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LorvaTor;

[Serializable]
public class TM_CorporationStartingResource
{
    public EResourceType ResourceType
    {
        get {
            List<EResourceType> resourceTypeValues = ((EResourceType[])Enum.GetValues(typeof(EResourceType))).ToList();
            if (resourceTypeValues.Exists(v => (int)v == ResourceTypeValue))
            {
                return resourceTypeValues.Find(v => (int)v == ResourceTypeValue);
            }
            else
            {
                return EResourceType.MegaCredit;
            }
        }
    }

    public int ResourceTypeValue;
    public int StartingProductionQuantity;
    public int StartingQuantity;

    public TM_CorporationStartingResource (EResourceType aResourceType) {
        ResourceTypeValue = (int)aResourceType;
    }        
}
