/*
 * Shows one selectable row in a resource-steal list: a player, the neutral player (id -1) or a "no
 * one" choice (id -2). Initialize or InitializeOptional fills the row and stores the click
 * callback, and OnClick reports PlayerID back through that callback. A row with no callback counts
 * as non-interactable. SetHighlight toggles the highlight and reveals the amount panel only for a
 * highlighted row whose amount is nonzero.
 */
using System;
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class PlayerResourceElement : MonoBehaviour
{
    public int PlayerID { get; private set; }

    public List<ResourceUI> ResourceElements => m_ResourceElements;

    [Header("Corporation")]
    [SerializeField]
    private Image m_CorporationIcon;
    [SerializeField]
    private List<Image> m_PlayerColorIndicators;
    [SerializeField]
    private TextMeshProUGUI m_TxtPlayerCorporationName;

    [Header("Resource")]
    [SerializeField]
    private Image m_ImgResource;
    [SerializeField]
    private TextMeshProUGUI m_TxtResourceAmount;
    [SerializeField]
    private CardResourceDataSet m_CardResourceData;

    [Header("Loss or Gain of Resources")]
    [SerializeField]
    private GameObject m_PanelAmountToSteal;
    [SerializeField]
    private TextMeshProUGUI m_TxtAmountToSteal;

    [Header("Other")]
    [SerializeField]
    private GameObject m_Highlight;

    private List<ResourceUI> m_ResourceElements = new List<ResourceUI>();
    private Action<int> m_Callback;
    private int m_AmountToSteal;

    public void InitializeOptional(Action<int> aCallback = null)
    {
        // -2 marks the "no one" choice; StealResourceScreen matches this id when it highlights the
        // optional row.
        PlayerID = -2;
        m_AmountToSteal = 0;
        m_TxtResourceAmount.text = m_AmountToSteal.ToString();
        m_TxtPlayerCorporationName.text = LocalizationInterface.GetLocalizedText("Board/selectNoOne");
        m_PanelAmountToSteal.SetActive(false);
        m_ImgResource.gameObject.SetActive(false);
        m_CorporationIcon.gameObject.SetActive(false);
        // A null callback leaves any callback from an earlier call in place, so a row that was
        // interactable stays interactable.
        if (aCallback != null)
        {
            m_Callback = aCallback;
        }
    }

    public void Initialize(int aPlayerID, EResourceType aResourceToSteal, int aResourceAmount, int aAmountToSteal, Action<int> aCallback = null)
    {
        PlayerID = aPlayerID;
        m_AmountToSteal = aAmountToSteal;

        // The neutral row only sets its name, resource sprite and steal amount. The corporation
        // icon, colour indicators and owned-amount text keep whatever the prefab holds.
        if (PlayerID == -1) // Neutral Player
        {
            m_TxtPlayerCorporationName.text = LocalizationInterface.GetLocalizedText("Board/tab_NeutralPlayer");
            m_ImgResource.sprite = m_CardResourceData.GetResourceSpriteByResourceType(aResourceToSteal);
            m_TxtAmountToSteal.text = aAmountToSteal.ToString();
            m_PanelAmountToSteal.SetActive(false);
        }
        else // Player
        {
            var boardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);

            TM_CorporationDataInfo corpinfo = MonoSingleton<GameManager>.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(boardData.Corporation);
            m_CorporationIcon.sprite = corpinfo.PlayerTabIcon;
            m_TxtPlayerCorporationName.text = LocalizationInterface.GetLocalizedText(corpinfo.CorporationNameLocalizationId);

            PlayerColorDefinition playerColorDef = MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorDefinition(boardData.PlayerColor);

            for (int i = 0; i < m_PlayerColorIndicators.Count; i++)
            {
                m_PlayerColorIndicators[i].color = playerColorDef.MainColor;
            }

            m_ImgResource.sprite = m_CardResourceData.GetResourceSpriteByResourceType(aResourceToSteal);
            m_TxtResourceAmount.text = aResourceAmount.ToString();
            m_TxtAmountToSteal.text = aAmountToSteal.ToString();
            // The steal amount panel starts hidden in both branches and is shown later only
            // through SetHighlight.
            m_PanelAmountToSteal.SetActive(false);
        }

        if (aCallback != null)
        {
            m_Callback = aCallback;
        }
    }

    public bool IsInteractable()
    {
        return m_Callback != null;
    }

    public void SetHighlight(bool aHighlight)
    {
        m_Highlight.SetActive(aHighlight);
        // For example, a row with amount -3 shows its panel when highlighted, while a row with
        // amount 0 never does.
        m_PanelAmountToSteal.SetActive(m_AmountToSteal != 0 && aHighlight);
    }

    public void OnClick()
    {
        if (m_Callback != null)
        {
            m_Callback(PlayerID);
        }
    }
}
