/*
 * Keeps a serializable list of standard projects, each with a price and resource gains, looked up
 * by project type. AddNewStandardProject appends without checking for duplicates. The lookup uses
 * List.Find, so it returns the first entry of a type, or null when the type is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TM_StandardProjectDataSet
{
    public List<TM_StandardProjectDataInfo> StandardProjects = new List<TM_StandardProjectDataInfo>();

    public void AddNewStandardProject(EStandardProject aSPType, int aProjectPrice)
    {
        StandardProjects.Add(new TM_StandardProjectDataInfo(aSPType, aProjectPrice));
    }

    public TM_StandardProjectDataInfo GetStandardProjectDataInfoByType(EStandardProject aStandardProjectType)
    {
        TM_StandardProjectDataInfo standardProjectDataInfo =
            StandardProjects.Find(s => s.StandardProject == aStandardProjectType);

        return standardProjectDataInfo;
    }
}

[Serializable]
public class TM_StandardProjectDataInfo
{
    public EStandardProject StandardProject;
    public int Price;
    /// <summary>
    /// Starts empty; the constructor sets only the type and the price.
    /// </summary>
    public List<TM_StandardProjectResourceGain> StandardProjectResourceGains = new List<TM_StandardProjectResourceGain>();

    public TM_StandardProjectDataInfo(EStandardProject aSPType, int aProjectPrice)
    {
        StandardProject = aSPType;
        Price = aProjectPrice;
    }
}

[Serializable]
public class TM_StandardProjectResourceGain
{
    public EResourceType ResourceType;
    public int           Quantity;
    public bool          IsProductionQuantity;
}
