/*
 * Fills the pass-device popup text with the localized colour name of the current player, placed at
 * the {0} placeholder.
 */
using LorvaTor;
using UnityEngine;
using LorvaTor.Localization;
public class HUD_PassDevicePopup : HUD_SimpleTextPopup
{
    #region Methods

    protected override string GetLocalizedText( string aLocalizationId )
    {
        TM_Game game = GameManager.Instance.Game;

        // The current player id is read each time the text is built, so it names whoever is
        // current at that moment.
        TM_PlayerBoardData playerBoardData = game.GameData.GetPlayerBoardData( game.GameInfo.CurrentPlayerLocalId );

        string colorLocText = GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition( playerBoardData.PlayerColor ).GetLocalizedName( true );

        return string.Format( LocalizationInterface.GetLocalizedText( aLocalizationId ), colorLocText );
    }
    #endregion Methods
}
