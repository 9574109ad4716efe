/*
 * Drives login to the REST API and the game server, and downloads player avatars. Start builds the
 * server connection handler and the REST handler, then logs in with the credentials from
 * GetLoginUsername and GetLoginPassword. Login succeeds in two stages: REST success triggers
 * ServerConnection.Connect, and OnConnectionSuccess is raised only after the server connection
 * callback sets serverConnectionDone. Avatar fetches form a URL from the avatar base and download
 * it in a coroutine. The image is decoded as GIF or as a plain texture by its header bytes,
 * wrapped in a Sprite, then given to the callback and to every player matching the id.
 */
using System;
using System.Collections;
using TorsaNix.RestApi;
using UnityEngine;
using Debug = UnityEngine.Debug;
using TorsaNix.Foundation;
using System.Collections.Generic;
using TorsaNix.Web;
using TorsaNix.OAuth2;
using System.Text;

namespace LorvaTor.EltaVio
{
    public class NordadexManager : MonoSingleton<NordadexManager>
    {

        public event Action OnConnectionSuccess;
        /// <summary>
        /// Receives the REST error status on a failed login, or -1 when Logout runs.
        /// </summary>
        public event Action<int> OnConnectionFailed;
        /// <summary>
        /// Set only by the server connection callback and reset by Login and Logout;
        /// CheckConnection raises success only while it is true.
        /// </summary>
        protected bool serverConnectionDone;
        public string ProjectSerializerName; // Name of the Serializer file
        public bool IsLoggingIn { get; protected set; }
        public Sprite DefaultAvatar;
        /// <summary>
        /// Read on every access from the application's network parameters, so a changed base URL
        /// takes effect on the next fetch.
        /// </summary>
        private static string NORDADEX_AVATAR_URL { get { return CoreApplication.Instance.NetworkParameters.AvatarBaseUrl; } }

        /// <summary>
        /// If we want to use AI as human player, this boolean prevent the system from doing so.
        /// </summary>
        public bool ProxyPlayAi = true;

        public bool AutoLogin = true;

        public ServerConnectionHandler ServerConnection
        {
            get; set;
        }

        public RestAPIHandler RestApi
        {
            get; set;
        }

        protected virtual void Start()
        {
            Helpshift.HelpshiftSdk.getInstance().install();


            // The handler comes from a virtual factory so a subclass can supply its own; Update
            // calls it every frame without a null check.
            ServerConnection = CreateServerConnectionHandler();
            RestApi = new RestAPIHandler();

            // Both credential getters return an empty string, so this automatic login sends empty
            // username and password.
            Login(GetLoginUsername(), GetLoginPassword());
        }

        protected virtual void Update()
        {
            ServerConnection.Update();
        }

        protected virtual ServerConnectionHandler CreateServerConnectionHandler()
        {
            return new ServerConnectionHandler();
        }

        public bool IsLoggedIn()
        {
            // Counts as logged in only when both the server connection and the REST layer report
            // so.
            return ServerConnection.IsLoggedIn && RestApi.IsAuthenticated;
        }

        public void Login(string aUsername = "", string aPassword = "")
        {
            if (IsLoggedIn())
            {
                Debug.LogError("Trying to log in while already logged in. Request ignored.");
                return;
            }
            else if (IsLoggingIn)
            {
                Debug.LogError("Trying to log in while already logging in. Request ignored.");
                return;
            }

            // Only the REST login starts here; the server connection is started from
            // RestApiConnectSuccess.
            RestApi.Login(aUsername, aPassword, RestApiConnectSuccess, RestApiConnectFail);

            serverConnectionDone = false;
            IsLoggingIn = true;
        }

        public void Logout()
        {
            // A pending login blocks logout, so the flags are left as Login set them.
            if (IsLoggingIn)
            {
                Debug.LogError("Trying to log out while logging in. Log out canceled");
                return;
            }

            serverConnectionDone = false;
            ServerConnection.Disconnect();
            RestApi.Logout();
            // Listeners learn about a logout through the failure event with status -1.
            if (OnConnectionFailed != null)
                OnConnectionFailed(-1);
        }

        public string GetLoginUsername()
        {
            return GetLineInLoginTxt(0);
        }

        public string GetLoginPassword()
        {
            return GetLineInLoginTxt(1);
        }

        /// <summary>
        /// Returns an empty string for every index.
        /// </summary>
        private string GetLineInLoginTxt(int aLineIndex)
        {
            return string.Empty;
        }

        private void RestApiConnectSuccess()
        {
            ServerConnection.Connect(ServerConnectionConnect);
            // This call returns early unless serverConnectionDone is already true.
            CheckConnection();
        }

        private void RestApiConnectFail(WebError error)
        {
            // Clearing the flag lets Login be called again after a failed attempt.
            IsLoggingIn = false;
            if (OnConnectionFailed != null)
                OnConnectionFailed(error.status);
        }

        private void ServerConnectionConnect()
        {
            serverConnectionDone = true;
            CheckConnection();
        }

        private void CheckConnection()
        {
            // Success needs the server connection as well as the REST login.
            if (!serverConnectionDone)
            {
                return;
            }

            IsLoggingIn = false;
            if (OnConnectionSuccess != null)
                OnConnectionSuccess();
        }

        public void FetchPlayerAvatar(com.zenmerix.Player aPlayer)
        {
            if (aPlayer == null
                || aPlayer.avatar == null
                || aPlayer.avatar.image == string.Empty)
            {
                return;
            }

            // With base URL "B" and image "x.png" this gives "Bx.png", which already starts with
            // "B", so the string overload keeps it as is.
            string urlLoad = NORDADEX_AVATAR_URL + aPlayer.avatar.image;

            FetchPlayerAvatar(urlLoad, aPlayer.w_w_w_id);
        }

        /// <summary>
        /// Names already on the avatar host are used as given; bare names get the avatar base
        /// URL. An empty name downloads nothing and never invokes the callback.
        /// </summary>
        public void FetchPlayerAvatar(string aImageName, int aPlayerWWWId, Action<Sprite> aDownloadedImageCallback = null)
        {
            if (aImageName == string.Empty)
            {
                return;
            }

            string urlLoad = aImageName;

            if (!urlLoad.StartsWith(NORDADEX_AVATAR_URL))
            {
                urlLoad = NORDADEX_AVATAR_URL + urlLoad;
            }

            // The download runs as a coroutine on this component, so it stops if the object is
            // deactivated or destroyed.
            StartCoroutine(DownloadPlayerAvatar(urlLoad, aImageName.EndsWith("gif", StringComparison.OrdinalIgnoreCase), aPlayerWWWId, aDownloadedImageCallback));
        }

        public void FetchPlayerAvatar(com.zenmerix.Player aPlayer, Action<Sprite> aDownloadedImageCallback)
        {
            if (aPlayer == null)
            {
                return;
            }

            // Like the other Player overload, this one returns when avatar is null.
            if (aPlayer.avatar == null)
            {
                return;
            }

            // Passes the bare image name, and the string overload adds the avatar base URL; an
            // empty name returns without calling the callback.
            FetchPlayerAvatar(aPlayer.avatar.image, aPlayer.w_w_w_id, aDownloadedImageCallback);
        }

        IEnumerator DownloadPlayerAvatar(string image, bool aIsGif, int aWWWID, Action<Sprite> aDownloadedImageCallback)
        {
            var www = new WWW(image);
            yield return www;

            // On a download error, neither the callback nor any player receives a sprite.
            if (!string.IsNullOrEmpty(www.error))
            {
                www.Dispose();
                yield break;
            }

            // Decoding happens before Dispose because it reads the bytes and texture from the
            // request.
            Texture2D tex = GetTextureFromGif(image, www);

            www.Dispose();

            // The sprite covers the whole texture with its pivot at the centre.
            Sprite sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));

            if (aDownloadedImageCallback != null)
            {
                aDownloadedImageCallback(sprite);
            }

            // Every player the server connection finds for this id gets the same sprite; the login
            // path passes -1 as the id.
            List<Player> players = ServerConnection.GetPlayerInAllList(aWWWID);

            for (int i = 0; i < players.Count; i++)
            {
                players[i].Avatar = sprite;
            }
        }

        public Texture2D GetTextureFromGif(string aImage, WWW aWWW)
        {
            // The format is decided by the downloaded bytes, not by the file name.
            bool isGif = GetImageType(aWWW.bytes) == "GIF";
            Texture2D tex = null;

            if (isGif)
            {
                tex = UniGif.GetTextureList(aWWW.bytes, FilterMode.Trilinear, TextureWrapMode.Clamp, false).m_texture2d;
            }
            else
            {
                // Non-GIF data uses the texture decoded by the request itself.
                tex = aWWW.texture;
            }

            return tex;
        }

        /// <summary>
        /// Return a sprite if not null or the default avatar otherwise.
        /// </summary>
        public Sprite GetAvatarSprite(Sprite aSprite)
        {
            if (aSprite == null)
            {
                return DefaultAvatar;
            }

            return aSprite;
        }

        public string GetImageType(Byte[] byteArraw)
        {
            // The whole array is hex-encoded and only its start is compared; for example bytes 47
            // 49 46 give "474946…", which returns "GIF".
            string headerinfo = GetHeaderInfo(byteArraw).ToUpper();

            if (headerinfo.StartsWith("FFD8FFE0")) return "JPG";
            if (headerinfo.StartsWith("49492A")) return "TIFF";
            if (headerinfo.StartsWith("424D")) return "BMP";
            if (headerinfo.StartsWith("474946")) return "GIF";
            if (headerinfo.StartsWith("89504E470D0A1A0A")) return "PNG";


            // Unrecognised headers give an empty string, which GetTextureFromGif treats as not
            // GIF.
            return string.Empty;
        }

        public string GetHeaderInfo(Byte[] byteArraw)
        {
            var sb = new StringBuilder();
            foreach (Byte b in byteArraw)
            {
                // Each byte becomes two uppercase hex digits, for example 0x0A becomes "0A", so
                // the string is twice the array length.
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();

        }
    }
}
