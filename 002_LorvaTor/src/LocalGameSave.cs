/*
 * Snapshots a running game into a serializable save and persists it through SaveManager. The
 * TM_GameInfo constructor copies the game state, seed, variant, state machine id and starting turn
 * order, and builds one LocalGameSavePlayerInfo per player. It stamps the save with the current
 * save version, so a fresh save needs no migration when loaded. Enum values (variant, agent type,
 * AI level, colour) are kept as private int fields marked for both Unity and Json.NET
 * serialization, and are exposed through typed properties.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor.SaveModule;
using LorvaTor;

[Serializable]
public class LocalGameSave : BaseSave
{
    public int SaveVersion;
    /// <summary>
    /// Both dates take the construction time; when a save is deserialized, Json.NET overwrites them
    /// with the stored values if they are present.
    /// </summary>
    public DateTime DateCreated = DateTime.Now;
    public DateTime DatePlayed = DateTime.Now;
    public GameState GameState;
    public List<int> StartingPlayerOrder = new List<int>();
    public int GameSeed;
    public bool IsTutorial;
    public EStateMachine StateMachineID;

    [SerializeField]
    [JsonProperty]
    private int m_GameVariant;

    public EGameVariant GameVariant
    {
        get { return (EGameVariant)m_GameVariant; }
        set { m_GameVariant = (int)value; }
    }

    [JsonProperty]
    public List<LocalGameSavePlayerInfo> Players = new List<LocalGameSavePlayerInfo>();

    public LocalGameSave()
    {
    }

    public LocalGameSave(TM_GameInfo aGameInfo)
    {
        GameState = aGameInfo.GameState;
        var playerIDs = aGameInfo.GetPlayersLocalIDs();
        foreach (var id in playerIDs)
        {
            Players.Add(new LocalGameSavePlayerInfo(aGameInfo.GetPlayerWithLocalId(id)));
        }

        // Copied into a new list, so later changes to NextPlayers during play do not alter the
        // recorded starting order.
        StartingPlayerOrder = new List<int>(aGameInfo.GameState.Base.NextPlayers);
        m_GameVariant = (int)aGameInfo.GameVariantInfo.VariantType;
        GameSeed = aGameInfo.GameSeed;
        StateMachineID = aGameInfo.CurrentStateMachineID;
        // Stamping the current version means SaveVersioning.TryMigrateSave runs no steps on this
        // save until the version number is raised.
        SaveVersion = SaveGameManager.Instance.GameSaveVersioning.CurrentSaveVersion;
    } 

    public void Save()
    {
        // Refreshed on every save, so DatePlayed reflects the last write rather than the creation
        // time.
        DatePlayed = DateTime.Now;
        LorvaTor.MonoSingleton<SaveManager>.Instance.Save(this);
    }

    public override T Deserialize<T>(string aSerializedData, JsonSerializerSettings aSettings)
    {
        BaseSave baseSave = null;
        // Only JsonException is caught and logged, returning default(T); any other exception,
        // including a failed Convert.ChangeType, propagates to the caller.
        try
        {
            baseSave = JsonConvert.DeserializeObject<BaseSave>(aSerializedData, aSettings);
            return (T) Convert.ChangeType(JsonConvert.DeserializeObject<BaseSave>(aSerializedData, aSettings),
                typeof(T));
        }
        catch (JsonException e)
        {
            Debug.LogError(e);
        }

        return default(T);
    }
}

[Serializable]
public class LocalGameSavePlayerInfo
{
    public int PlayerLocalID;
    [SerializeField]
    [JsonProperty]
    private int m_AgentType;
    public EAgentType AgentType
    {
        get { return (EAgentType)m_AgentType; }
        set { m_AgentType = (int)value; }
    }
    [SerializeField]
    [JsonProperty]
    private int m_AILevel;
    public EAILevel AILevel
    {
        get { return (EAILevel)m_AILevel; }
        set { m_AILevel = (int)value; }
    }

    [SerializeField]
    [JsonProperty]
    private int m_PlayerColor;
    public EPlayerColor PlayerColor
    {
        get { return (EPlayerColor) m_PlayerColor; }
        set { m_PlayerColor = (int) value; }
    }
    public LocalGameSavePlayerInfo()
    {
    }

    public LocalGameSavePlayerInfo(TM_Player aPlayer)
    {
        // Any agent that is not a TM_AIAgent is recorded as Human.
        m_AgentType = aPlayer.Agent is TM_AIAgent ? (int) EAgentType.AI : (int) EAgentType.Human;
        PlayerLocalID = aPlayer.LocalID;
        m_PlayerColor = (int) aPlayer.PlayerColor;

        // Human players keep m_AILevel at 0, which reads back as (EAILevel)0.
        if (aPlayer.Agent is TM_AIAgent)
        {
            m_AILevel = (int) (aPlayer.Agent as TM_AIAgent).AILevel;
        }
    }
}
