/*
 * Shows one resource of a player tab: Initialize gets the icon for the resource type from the card
 * resource data set and writes the amount as text.
 */
using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HUD_PlayerTabResourceElement : MonoBehaviour
{
    #region SERIALIZED FIELDS

    [SerializeField] private CardResourceDataSet m_CardResourceDataSet;

    [SerializeField] private Image m_ImgResource;
    [SerializeField] private TextMeshProUGUI m_TxtResourceAmount;

    #endregion

    #region PUBLIC METHODS

    public void Initialize(EResourceType aResourceType, int aAmount)
    {
        this.m_ImgResource.sprite = this.m_CardResourceDataSet.GetResourceSpriteByResourceType(aResourceType);
        this.m_TxtResourceAmount.text = aAmount.ToString();
    }

    #endregion
}
