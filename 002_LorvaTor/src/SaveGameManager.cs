/*
 * Loads, migrates and tracks local game saves. Initialize must run first: it registers the
 * migration steps, loads every stored LocalGameSave, and upgrades each save to the current
 * version. Saves that cannot be upgraded are deleted, upgraded saves are rewritten, and the
 * survivors go into the in-memory list. It then moves any games still held inside the application
 * configuration into their own files. CreateLocalGame, RemoveLocalGame and SaveCurrentGame keep
 * that list and the files in step. SaveVersioning applies migration classes keyed by target
 * version, one version at a time. A step that sets the save to null, or throws, stops the chain
 * and marks the save for deletion.
 */
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;
using LorvaTor.SaveModule;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class SaveGameManager : MonoSingleton<SaveGameManager>
{
    [SerializeField]
    [Tooltip("Versionning system to use for game saves.")]
    private SaveVersioning m_GameSaveVersioning = new SaveVersioning();
    public SaveVersioning GameSaveVersioning
    {
        get { return m_GameSaveVersioning; }
    }

    #region LocalGames

    /// <summary>
    /// The list is returned by reference from GetLocalGames, so callers see later additions and
    /// removals.
    /// </summary>
    private List<LocalGameSave> _localSaveGames = new List<LocalGameSave>();

    public void Initialize()
    {
        // Must run before the loop, because the loop's migrations look up steps registered here;
        // calling Initialize twice would throw, since Dictionary.Add rejects duplicate keys.
        m_GameSaveVersioning.Initialize();

        var allLocalSaves = MonoSingleton<SaveManager>.Instance.LoadAll<LocalGameSave>();
        List<string> invalidKey = new List<string>();
        foreach (string key in allLocalSaves.Keys)
        {
            LocalGameSave saveGame = allLocalSaves[key];
            // The ref targets the local variable, so a failed migration nulls only saveGame; the
            // dictionary still holds the loaded object, whose SaveFileName is read below.
            bool migrated = m_GameSaveVersioning.TryMigrateSave(ref saveGame);
            if (saveGame == null)
            {
                invalidKey.Add(key);
                continue;
            }
            if (migrated)
            {
                MonoSingleton<SaveManager>.Instance.Save(saveGame);
            }
            _localSaveGames.Add(saveGame);
        }
        // Deletion happens after the foreach because removing entries from a dictionary while
        // enumerating it throws InvalidOperationException.
        for (int i = 0; i < invalidKey.Count; i++)
        {
            string fileName = allLocalSaves[invalidKey[i]].SaveFileName;
            Debug.LogWarning("Warning :: Migration of the save did not work :: " + fileName + " :: This save will be deleted");
            MonoSingleton<SaveManager>.Instance.Delete<LocalGameSave>(fileName);
            allLocalSaves.Remove(invalidKey[i]);
        }
        // Migration from previous configs
        Migrate(ApplicationManager.Instance.Configuration);
    }

    public List<LocalGameSave> GetLocalGames()
    {
        return _localSaveGames;
    }

    private string GetLocalSaveName(LocalGameSave aSaveGame)
    {
        // The post-increment consumes one counter value per call, even when the name is not kept.
        // For example, a counter of 7 gives "Local_0007_" followed by the creation date in
        // yyyy-MM-dd form, and leaves the counter at 8; "0000" pads to at least four digits.
        return "Local_" + (MonoSingleton<ApplicationManager>.Instance.Configuration.LocalGamesCount++).ToString("0000") +
               aSaveGame.DateCreated.ToString("_yyyy-MM-dd");
    }

    public LocalGameSave CreateLocalGame(TM_GameInfo aGameInfo)
    {
        LocalGameSave localSaveGame = new LocalGameSave(aGameInfo);

        _localSaveGames.Add(localSaveGame);
        // The name is assigned before the first Save() of this game.
        localSaveGame.SaveFileName = GetLocalSaveName(localSaveGame);
        localSaveGame.Save();
        // Persists the counter advanced by GetLocalSaveName, so later sessions do not reuse the
        // number.
        MonoSingleton<SaveManager>.Instance.Save(ApplicationManager.Instance.Configuration); // Save local game counter
        // Linking the save to the game info lets SaveCurrentGame find it later.
        aGameInfo.LocalGameSave= localSaveGame;

        return localSaveGame;
    }

    public bool RemoveLocalGame(LocalGameSave aSaveGame)
    {
        // A save without a file name has no file to delete; a named save returns true even if it
        // was not in the list.
        if (aSaveGame == null || string.IsNullOrEmpty(aSaveGame.SaveFileName))
        {
            return false;
        }

        _localSaveGames.Remove(aSaveGame);

        MonoSingleton<SaveManager>.Instance.Delete<LocalGameSave>(aSaveGame.SaveFileName);
        return true;
    }

    public bool SaveCurrentGame()
    {
        if (!GameManager.IsInstantiated || GameManager.Instance.Game == null)
        {
            return false;
        }
        TM_GameInfo gameInfo = GameManager.Instance.Game.GameInfo;
        // Tutorial games are never written to disk.
        if (gameInfo != null && gameInfo.LocalGameSave != null && !gameInfo.LocalGameSave.IsTutorial)
        {
            gameInfo.LocalGameSave.Save();
            return true;
        }
        return false;
    }

    #endregion

    #region MIGRATION CODE (ONE USAGE)
    /// <summary>
    /// Each game stored inside the configuration gets its own numbered file. The list is then
    /// cleared and the configuration saved, so the move happens only once.
    /// </summary>
    private void Migrate(BaseConfiguration Configuration)
    {
        if (Configuration.LocalGames == null || Configuration.LocalGames.Count == 0)
        {
            return;
        }
        foreach (var saveGame in Configuration.LocalGames)
        {
            _localSaveGames.Add(saveGame);
            saveGame.SaveFileName = GetLocalSaveName(saveGame);
            saveGame.Save();
        }

        Debug.LogWarning("Migrated " + Configuration.LocalGames.Count + " local games");
        Configuration.LocalGames.Clear();
        MonoSingleton<SaveManager>.Instance.Save(Configuration);
    }
    #endregion
}

[System.Serializable]
public class SaveVersioning
{
    [SerializeField]
    [Tooltip("Current version of the game save system.")]
    private int m_CurrentSaveVersion;
    public int CurrentSaveVersion
    {
        get { return m_CurrentSaveVersion; }
    }

    /// <summary>
    /// Keyed by the version a step migrates to, not the version it migrates from.
    /// </summary>
    private Dictionary<int, MigrateSaveTo_Abstract> m_MigrationClasses = new Dictionary<int, MigrateSaveTo_Abstract>();

    public void Initialize()
    {
        MigrateSaveImpossible impossibleMigration = new MigrateSaveImpossible();
        // Versions 2, 6 and 7 map to MigrateSaveImpossible, so any save whose upgrade path passes
        // through one of them is discarded.
        m_MigrationClasses.Add(1, new MigrateSaveTo_1());
        m_MigrationClasses.Add(2, impossibleMigration);
        m_MigrationClasses.Add(3, new MigrateSaveTo_3());
        m_MigrationClasses.Add(4, new MigrateSaveTo_4());
        m_MigrationClasses.Add(5, new MigrateSaveTo_5());
        m_MigrationClasses.Add(6, impossibleMigration);
        m_MigrationClasses.Add(7, impossibleMigration);
        m_MigrationClasses.Add(8, new MigrateSaveTo_8());
    }

    // Try to migrate aSaveGame to valid current version, if it is not possible, aSaveGame will be null.
    public bool TryMigrateSave(ref LocalGameSave aSaveGame)
    {
        if (aSaveGame == null)
        {
            return false;
        }
        bool migrated = false;
        int saveVersionToMigrate = aSaveGame.SaveVersion;
        // Applies steps current+1 up to CurrentSaveVersion. For example, if CurrentSaveVersion is
        // 8, a version-5 save reaches step 6, which nulls it; a version-7 save runs only step 8. A
        // save at or above the current version runs no step and returns false.
        for (int i = saveVersionToMigrate; i < CurrentSaveVersion; i++)
        {
            migrated = true;
            try
            {
                // A version with no registered step throws KeyNotFoundException, which the catch
                // below turns into a null save.
                m_MigrationClasses[i + 1].TryMigrateSave(ref aSaveGame);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                aSaveGame = null;
            }
            if (aSaveGame == null)
            {
                break;
            }
        }
        // True whenever any step ran, even one that failed, so callers must test for null before
        // trusting this result.
        return migrated;
    }
}

public class MigrateSaveImpossible : MigrateSaveTo_Abstract
{
    public override void TryMigrateSave(ref LocalGameSave aSaveGame)
    {
        aSaveGame = null;
    }
}

public class MigrateSaveTo_1 : MigrateSaveTo_Abstract
{
    public override void TryMigrateSave(ref LocalGameSave aSaveGame)
    {
        aSaveGame.SaveVersion = 1;
    }
}

public class MigrateSaveTo_3 : MigrateSaveTo_Abstract
{
    public override void TryMigrateSave(ref LocalGameSave aSaveGame)
    {
        // Sets ProxyPlayerLocalID to PlayerLocalID for every event except PlayerChange. Action
        // events are handled recursively through their passive effects and sub-actions.
        aSaveGame.SaveVersion = 3;
        //Commit proxy never saved before version 3, set them to "owner"
        var events = aSaveGame.GameState.Base.Events;
        for (int index = 0; index < events.Count; index++)
        {
            var gameEvent = events[index];
            GameActionEvent actionEvent = gameEvent as GameActionEvent;
            if (actionEvent != null)
            {
                SetOwnPlayerAsProxyRecursive(actionEvent);
            }
            else if (gameEvent is PlayerChange)
            {
                continue;
            }
            else
            {
                SetOwnPlayerAsProxy(gameEvent);
            }
        }
    }

    private void SetOwnPlayerAsProxy(IEvent aEvent)
    {
        aEvent.ProxyPlayerLocalID = aEvent.PlayerLocalID;
    }

    /// <summary>
    /// Children are updated before the event itself, down to any depth of nesting.
    /// </summary>
    private void SetOwnPlayerAsProxyRecursive(GameActionEvent aEvent)
    {
        for (int i = 0; i < aEvent.PassiveEffectsTriggered.Count; i++)
        {
            var passiveEvent = aEvent.PassiveEffectsTriggered[i];
            SetOwnPlayerAsProxyRecursive(passiveEvent);
        }
        for (int j = 0; j < aEvent.SubActionEvents.Count; j++)
        {
            var subActionEvent = aEvent.SubActionEvents[j];
            SetOwnPlayerAsProxyRecursive(subActionEvent);
        }
        SetOwnPlayerAsProxy(aEvent);
    }
}
