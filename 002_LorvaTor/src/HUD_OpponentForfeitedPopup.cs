/*
 * Shows a popup naming the colour of an opponent who forfeited the current game. Awake subscribes
 * to the server connection's forfeit event and hides the popup. A matching event stores the
 * forfeiting player's id and activates the popup, and GetLocalizedText formats the message with
 * that player's colour name. OnDestroy removes the subscription.
 */
using com.zenmerix.async;
using LorvaTor;
using LorvaTor.Localization;

public class HUD_OpponentForfeitedPopup : HUD_SimpleTextPopup
{
    private LorvaTor.EltaVio.TM_ServerConnectionHandler serverConnectionHandler;

    private int forfeiterID;

	// Use this for initialization
	void Awake ()
    {
        serverConnectionHandler = TM_NordadexManager.Instance.ServerConnection;
        serverConnectionHandler.PlayerForfeitedEvent += OnPlayerForfeited;

        // The subscription is made before deactivating, so the handler still receives events while
        // the popup is hidden.
        gameObject.SetActive( false );
	}

    private void OnDestroy()
    {
        if( serverConnectionHandler != null )
        {
            serverConnectionHandler.PlayerForfeitedEvent -= OnPlayerForfeited;
        }
    }

    protected override string GetLocalizedText( string localizationId)
    {
        TM_Game game = GameManager.Instance.Game;

        TM_PlayerBoardData playerBoardData = game.GameData.GetPlayerBoardData( forfeiterID );

        string colorLocText = GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition( playerBoardData.PlayerColor ).GetLocalizedName( true );

        // The localized string's {0} placeholder receives the forfeiter's colour name.
        return string.Format( LocalizationInterface.GetLocalizedText( localizationId ), colorLocText );
    }

    private void OnPlayerForfeited( GameForfeitedRequest playerForfeitRequest )
    {
        // Events for another game, or for the local player's own forfeit, are ignored.
        if( ( serverConnectionHandler.GameInfo.GameID != playerForfeitRequest.game_id ) || ( playerForfeitRequest.player_id == serverConnectionHandler.GameInfo.GetMyPlayerLocalId() ) )
        {
            return;
        }

        // The id is stored before activation so the text lookup uses this forfeiter.
        forfeiterID = playerForfeitRequest.player_id;

        gameObject.SetActive( true );
    }
}
