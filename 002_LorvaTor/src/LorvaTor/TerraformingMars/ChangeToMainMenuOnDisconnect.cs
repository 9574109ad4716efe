/*
 * Sends the player back to the main menu whenever the server connection reports a disconnect,
 * hiding the configured screen on the way, with the handler added on wake and removed on destroy.
 */
using LorvaTor.EltaVio;
using LorvaTor.ScreenModule;
using UnityEngine;

namespace LorvaTor.TerraformingMars
{
    public class ChangeToMainMenuOnDisconnect : MonoBehaviour
    {
        [Tooltip("The screen we want to hide before changing showing the main menu.")]
        [SerializeField]
        private BaseScreen screenToHide;

        void Awake()
        {
            // Subscribes in Awake, so NordadexManager must already exist when this object wakes.
            NordadexManager.Instance.ServerConnection.ServerConnection.DisconnectedFromServerEvent += OnDisconnectedFromServer;
        }

        void OnDestroy()
        {
            // The manager may already be gone when this object is destroyed, so the handler is
            // removed only while it still exists.
            if (NordadexManager.IsInstantiated)
            {
                NordadexManager.Instance.ServerConnection.ServerConnection.DisconnectedFromServerEvent -= OnDisconnectedFromServer;
            }
        }

        private void OnDisconnectedFromServer()
        {
            // The fourth argument is the history flag (named aAddToHistory in
            // MainMenuScreen.ChangeScreenIfCurrentVersion); false keeps this jump out of the
            // screen history.
            ScreenManager.Instance.ChangeScreen(EScreen.MainMenuScreen, screenToHide, EScreenTransition.DefaultTransition, false);
        }
    }
}
