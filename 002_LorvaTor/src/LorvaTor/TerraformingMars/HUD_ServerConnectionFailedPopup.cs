using System;
using RentaBex.PlayReal.Plugin.Network;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using UnityEngine;


namespace LorvaTor.TerraformingMars
{
    /// <summary>
    /// In multiplayer, when the app fails to connect to the Scalable Server, we display a popup informing players why
    /// the connection failed.
    /// </summary>
    public class HUD_ServerConnectionFailedPopup : MonoBehaviour
    {
        //============================================================================================
        // FIELDS
        //============================================================================================
        [SerializeField, Tooltip("The Localization ID for the text we want to display on the popup.")]
        private string popupTextLocalizationId;


        //============================================================================================
        // UNITY FUNCTIONS
        //============================================================================================

        private void Awake()
        {
            // Starts hidden; OnEnable shows the popup, so activating the object is what displays
            // it.
            gameObject.SetActive(false);
            // Subscribed in Awake rather than OnEnable so the handler stays attached while the
            // object is inactive and can reactivate it.
            ServerConnection.ConnectionFailed += OnServerConnectionFailed;
        }


        private void OnDestroy()
        {
            ServerConnection.ConnectionFailed -= OnServerConnectionFailed;
        }


        /// <summary>
        /// Every activation shows the popup, whether from a failed connection or from enabling the
        /// object elsewhere.
        /// </summary>
        private void OnEnable()
        {
            DisplayPopup();
        }


        //============================================================================================
        // PRIVATE FUNCTIONS
        //============================================================================================

        /// <summary>
        /// Displays the popup, communicating to players why their connection failed.
        /// </summary>
        private void DisplayPopup()
        {
            GenericPopupInfo popupInfo = new GenericPopupInfo();
            popupInfo.OkButtonCallback = OnPopupOkButtonClicked;
            string localizedPopupText = LocalizationInterface.GetLocalizedText(popupTextLocalizationId);
            GenericPopup.Show(EGenericPopupPreset.YesOnly, localizedPopupText, popupInfo);
        }


        /// <summary>
        /// Callback for when Ok button is pressed.
        /// </summary>
        private void OnPopupOkButtonClicked()
        {
            // Deactivating lets the next failure re-enable the object and show the popup again.
            gameObject.SetActive(false);
        }


        /// <summary>
        /// Shows the popup when the connection to the server has failed.
        /// </summary>
        /// <param name="exception">The exception.</param>
        private void OnServerConnectionFailed(Exception exception)
        {
            // The exception is not used; the text always comes from popupTextLocalizationId.
            gameObject.SetActive(true);
        }
    }
}
