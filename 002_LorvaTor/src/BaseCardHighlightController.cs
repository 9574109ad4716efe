/*
 * Gathers what a card would touch on the HUD, then turns those HUD elements on or off in one call.
 * Subclass constructors fill the counters and dictionaries, mostly through the two merge helpers.
 * DispatchHighlights later reads them and calls each virtual Highlight method only when its data
 * is non-empty. The same aHighlight flag goes to every target, so a call with true and a later
 * call with false switch the same set of elements on and off. Subclasses override single Highlight
 * methods to send the same data to other HUD calls.
 */
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;

public abstract class BaseCardHighlightController
{
    protected int m_NumCardResources = 0;
    protected int m_NumTerraformingRating = 0;
    protected int m_NumTags = 0;
    protected int m_NumVP = 0;
    protected int m_NumBlueActions = 0;
    protected int m_NumPassiveEffects = 0;

    protected Dictionary<EResourceType, int> m_Resources = new Dictionary<EResourceType, int>();
    protected Dictionary<EResourceType, int> m_ProductionResources = new Dictionary<EResourceType, int>();
    protected Dictionary<EGlobalParameter, int> m_GlobalParameters = new Dictionary<EGlobalParameter, int>();

    public BaseCardHighlightController(int aPlayerID, TM_CardData aCardData)
    {
        
    }

    /// <summary>
    /// The order is fixed, and each check looks only at the stored data. A dictionary whose entries
    /// have summed to zero still counts as non-empty and is dispatched.
    /// </summary>
    public void DispatchHighlights(bool aHighlight)
    {
        if (m_Resources.Count > 0)
        {
            HighlightResources(aHighlight);
        }

        if (m_ProductionResources.Count > 0)
        {
            HighlightProductionResources(aHighlight);
        }
        
        if (m_GlobalParameters.Count > 0)
        {
            HighlightGlobalParameters(aHighlight);
        }
        
        if (m_NumBlueActions > 0)
        {
            HighlightBlueCardActions(aHighlight);
        }
        
        if (m_NumPassiveEffects > 0)
        {
            HighlightPassiveEffects(aHighlight);
        }

        if (m_NumCardResources > 0)
        {
            HighlightCardResources(aHighlight);
        }
        
        if (m_NumTags > 0)
        {
            HighlightTags(aHighlight);
        }
        
        // Unlike the other counters this tests for non-zero, so a negative victory point total
        // still highlights.
        if (m_NumVP != 0)
        {
            HighlightVictoryPoints(aHighlight);
        }
        
        if (m_NumTerraformingRating > 0)
        {
            HighlightTerraformingRating(aHighlight);
        }
    }

    protected virtual void HighlightResources(bool aHighlight)
    {
        GameManager.Instance.Game.HUD.PlayerTray.HighlightResources(aHighlight, false, m_Resources);
    }

    protected virtual void HighlightProductionResources(bool aHighlight)
    {
        GameManager.Instance.Game.HUD.PlayerTray.HighlightResources(aHighlight, true, m_ProductionResources);
    }

    protected virtual void HighlightGlobalParameters(bool aHighlight)
    {
        foreach (KeyValuePair<EGlobalParameter, int> globalParameter in m_GlobalParameters)
        {
            GameManager.Instance.Game.HUD.ShowAffectedGlobalParams(globalParameter.Key, aHighlight, globalParameter.Value);
        }
    }

    /// <summary>
    /// This does nothing here, so tags are only highlighted by subclasses that override it.
    /// </summary>
    protected virtual void HighlightTags(bool aHighlight)
    {
        
    }

    protected virtual void HighlightBlueCardActions(bool aHighlight)
    {
        GameManager.Instance.Game.HUD.PlayerTray.HighlightCardActions(aHighlight);
    }

    protected virtual void HighlightPassiveEffects(bool aHighlight)
    {
        GameManager.Instance.Game.HUD.PlayerTray.HighlightCardEffects(aHighlight);
    }

    protected virtual void HighlightCardResources(bool aHighlight)
    {
        GameManager.Instance.Game.HUD.PlayerTray.HighlightCardResources(aHighlight);
    }

    protected virtual void HighlightVictoryPoints(bool aHighlight)
    {
        GameManager.Instance.Game.HUD.PlayerTray.HighlightVictoryPoints(aHighlight, m_NumVP);
    }

    protected virtual void HighlightTerraformingRating(bool aHighlight)
    {
        GameManager.Instance.Game.HUD.CurrentPlayerTab.HighlightTerraformingRating(aHighlight);
    }

    #region Helper functions
    /// <summary>
    /// Duplicates merge by summing: adding OceanLevel 1 twice leaves one entry of 2. Amounts may be
    /// negative.
    /// </summary>
    protected void AddGlobalParamToDictionary(EGlobalParameter aGlobalParameter, int aAmount)
    {
        if (!m_GlobalParameters.ContainsKey(aGlobalParameter))
        {
            m_GlobalParameters.Add(aGlobalParameter, aAmount);
        }
        else
        {
            m_GlobalParameters[aGlobalParameter] += aAmount;
        }
    }

    /// <summary>
    /// The flag picks which dictionary gets the amount, and one resource may appear in both.
    /// Example: Steel production 1 added twice gives m_ProductionResources[Steel] = 2 and leaves
    /// m_Resources untouched.
    /// </summary>
    protected void AddResourceToDictionary(EResourceType aResourceType, bool aIsProduction, int aAmount)
    {
        if (aIsProduction == true)
        {
            if (!m_ProductionResources.ContainsKey(aResourceType))
            {
                m_ProductionResources.Add(aResourceType, aAmount);
            }
            else
            {
                m_ProductionResources[aResourceType] += aAmount;
            }
        }
        else
        {
            if (!m_Resources.ContainsKey(aResourceType))
            {
                m_Resources.Add(aResourceType, aAmount);
            }
            else
            {
                m_Resources[aResourceType] += aAmount;
            }
        }


    }
    #endregion
}
