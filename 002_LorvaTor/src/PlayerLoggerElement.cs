/*
 * Keeps one player's column in the action log. The header names the player in their color, and
 * each logged GameActionEvent becomes a PlayerLoggerActionPlayed child keyed by the game's current
 * event index. After every addition, all entries are restyled as one stacked group, and
 * ValidatePlayerActionsForReplay trims entries past a replay point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TMPro;
using LorvaTor;
using LorvaTor.Localization;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class PlayerLoggerElement : MonoBehaviour
{
    public int PlayerLocalID { get; private set; }
    /// <summary>
    /// Keyed by event index; Add throws if the same index is logged twice.
    /// </summary>
    public Dictionary<int, PlayerLoggerActionPlayed> m_ActionPlayedLog = new Dictionary<int, PlayerLoggerActionPlayed>();

    [HeaderAttribute("References")]
    [SerializeField] private TextMeshProUGUI PlayerColorText;
    [SerializeField] private Transform ActionsPlayedContainer;

    [HeaderAttribute("Prefabs")]
    [SerializeField] private PlayerLoggerActionPlayed ActionPlayedPrefab;

    public enum EBackgroundType : int
    {
        None = 0,
        Top = 1,
        Middle = 2,
        Bottom = 3,
        Solo = 4
    }

    public void Initialize(int aPlayerLocalID)
    {
        PlayerLocalID = aPlayerLocalID;
        TM_Player player = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(aPlayerLocalID);
        PlayerColorDefinition playerColorDef = GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition(player.PlayerColor);

        string pColor = LocalizationInterface.GetLocalizedText(playerColorDef.LocalizationId);
        // The localized "Log/Player" format receives the localized color name as its first
        // argument.
        PlayerColorText.text = string.Format(LocalizationInterface.GetLocalizedText("Log/Player"), pColor);
        PlayerColorText.color = playerColorDef.MainColor;
    }

    public PlayerLoggerActionPlayed AddGameActionEventToPlayerLog(GameActionEvent aGameActionEvent, UnityAction<PlayerLoggerActionPlayed> OnClickEvent)
    {
        PlayerLoggerActionPlayed logElementActionPlayed = Instantiate(ActionPlayedPrefab, ActionsPlayedContainer);
        logElementActionPlayed.Initialize(aGameActionEvent);
        logElementActionPlayed.transform.SetAsLastSibling();
        // Forces unit local scale regardless of the prefab's stored scale.
        logElementActionPlayed.transform.localScale = Vector3.one;

        logElementActionPlayed.OnClick.AddListener(OnClickEvent);
        m_ActionPlayedLog.Add(GameManager.Instance.Game.GameInfo.GameState.CurrentEventIndex, logElementActionPlayed);

        UpdateElementsUI();

        return logElementActionPlayed;
    }

    private void UpdateElementsUI()
    {
        int index = 0;
        int entryCount = m_ActionPlayedLog.Count;
        // Positions follow the dictionary's enumeration order. A single entry is Solo; otherwise
        // the first is Top, the last is Bottom and the rest are Middle, so adding a second entry
        // turns the earlier Solo into Top, and adding a third turns the previous Bottom into
        // Middle.
        foreach (KeyValuePair<int, PlayerLoggerActionPlayed> elementPair in m_ActionPlayedLog)
        {
            if (index == 0)
            {
                elementPair.Value.SetBackgroundType(entryCount == 1 ? EBackgroundType.Solo : EBackgroundType.Top);
            }
            else if (index == entryCount - 1)
            {
                elementPair.Value.SetBackgroundType(EBackgroundType.Bottom);
            }
            else
            {
                elementPair.Value.SetBackgroundType(EBackgroundType.Middle);
            }
            index++;
        }
    }

    public bool ValidatePlayerActionsForReplay(int aEventIndex)
    {
        // Keys are collected first because removing from a Dictionary while enumerating it throws.
        List<int> invalidActions = new List<int>();
        foreach (KeyValuePair<int, PlayerLoggerActionPlayed> eventIndexAction in m_ActionPlayedLog)
        {
            if(eventIndexAction.Key > aEventIndex)
            {
                invalidActions.Add(eventIndexAction.Key);
            }
        }

        for (int i = 0; i < invalidActions.Count; i++)
        {
            int eventIndex = invalidActions[i];
            Destroy(m_ActionPlayedLog[eventIndex].gameObject);
            m_ActionPlayedLog.Remove(eventIndex);
        }

        // Returns true once no entries remain; with keys 3, 7 and 12 and index 7, only 12 is
        // destroyed and the result is false.
        return m_ActionPlayedLog.Count == 0;
    }

}
