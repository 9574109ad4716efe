/*
 * Holds the settings handed to game creation: the panel to open first, the online and private
 * flags, and optional server game details, a status report and a local save. All of them are set
 * once in the constructor.
 */
using UnityEngine;

public class GameCreationData
{
    /// <summary>
    /// The last three arguments default to null, so callers pass only the ones they have.
    /// </summary>
    public GameCreationData(ECreationPanel aPanel, bool aIsOnline, bool aIsPrivate, com.zenmerix.async.GameDetails aDetails = null,
        com.zenmerix.async.StatusReport aStatusReport = null, LocalGameSave aLocalGameSave = null)
    {
        DefaultPanel = aPanel;
        IsOnline = aIsOnline;
        IsPrivate = aIsPrivate;
        GameDetails = aDetails;
        StatusReport = aStatusReport;
        LocalGameSave = aLocalGameSave;
    }

    public ECreationPanel DefaultPanel { get; private set; }
    public bool IsOnline { get; private set; }
    public bool IsPrivate { get; private set; }

    public com.zenmerix.async.GameDetails GameDetails { get; private set; }
    public com.zenmerix.async.StatusReport StatusReport { get; private set; }

    public LocalGameSave LocalGameSave { get; private set; }
}
