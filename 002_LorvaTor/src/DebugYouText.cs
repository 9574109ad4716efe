using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using TMPro;
using UnityEngine;

/// <summary>
/// A debug script to display who is the current player along with its color & ID.
/// </summary>
public class DebugYouText : MonoBehaviour
{
    [SerializeField, Tooltip("A debug text to display who is the current player along with its color & ID.")] private TextMeshProUGUI m_Text;

    /// <summary>
    /// Refresh the debug text and register for events.
    /// </summary>
    private void OnEnable()
    {
        // Shows the current player immediately, before any input request arrives.
        UpdateText(MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayer);
        // Subscribed per enable and removed on disable, so a hidden text receives no updates.
        AttachListeners();
    }
    private void OnDisable()
    {
        DetachListeners();
    }

    /// <summary>
    /// Register for events.
    /// </summary>
    private void AttachListeners()
    {
        // Each input request names the player being asked, so the text follows whoever must act
        // next.
        RequestInputState<GameActionEvent>.InputRequested += OnPlayerStartActionPhase;
        RequestInputState<DraftCardEvent>.InputRequested += OnPlayerStartActionPhase;
        RequestInputState<FinalPlantConversionEvent>.InputRequested += OnPlayerStartActionPhase;
        RequestInputState<SelectResearchCardsEvent>.InputRequested += OnPlayerStartActionPhase;
        RequestInputState<StartingCardEvent>.InputRequested += OnPlayerStartActionPhase;
        RequestInputState<StartingCorporationEvent>.InputRequested += OnPlayerStartActionPhase;
    }
    /// <summary>
    /// Unregister from events.
    /// </summary>
    private void DetachListeners()
    {
        // Must list the same events as AttachListeners, or the static events keep a reference to
        // this component.
        RequestInputState<GameActionEvent>.InputRequested -= OnPlayerStartActionPhase;
        RequestInputState<DraftCardEvent>.InputRequested -= OnPlayerStartActionPhase;
        RequestInputState<FinalPlantConversionEvent>.InputRequested -= OnPlayerStartActionPhase;
        RequestInputState<SelectResearchCardsEvent>.InputRequested -= OnPlayerStartActionPhase;
        RequestInputState<StartingCardEvent>.InputRequested -= OnPlayerStartActionPhase;
        RequestInputState<StartingCorporationEvent>.InputRequested -= OnPlayerStartActionPhase;
    }

    /// <summary>
    /// Get the current player and call UpdateText.
    /// </summary>
    /// <param name="aArgs">Request input state event arguments.</param>
    private void OnPlayerStartActionPhase(InputRequestedArgs aArgs)
    {
        // The player comes from the request's local id, not from the game's current player.
        TM_Player currentPlayer = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(aArgs.PlayerID);
        UpdateText(currentPlayer);
    }
    /// <summary>
    /// Format the debug text to display the current player.
    /// </summary>
    /// <param name="aCurrentPlayer">The current playing player.</param>
    public void UpdateText(TM_Player aCurrentPlayer)
    {
        // Requests for non-human agents keep the previous text.
        if(!(aCurrentPlayer.PlayingAgent is TM_HumanAgent))
        {
            return;
        }

        TM_Game game = MonoSingleton<GameManager>.Instance.Game;

        int localId = aCurrentPlayer.LocalID;
        EPlayerColor color = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(localId).PlayerColor;
        // Uses the colour name when there is no DowPlayer.
        string playerPseudo = aCurrentPlayer.DowPlayer == null ? color.ToString() : aCurrentPlayer.DowPlayer.name;
        m_Text.text = string.Format("You are {0}-{1} : {2}", playerPseudo, color, localId);

        // Text tint follows the player's main colour from the colour bank.
        m_Text.color = MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorDefinition(color).MainColor;
    }
}
