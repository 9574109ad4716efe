/*
 * Wraps calls to REST endpoints made through the application's OAuth gate. Most calls first
 * register HandleSSO, which lets the gate hand over its authenticate, success and abort delegates.
 * Endpoint results pass through an OnEndpointComplete overload, which invokes the failure callback
 * on an error and otherwise the success callback, each only if given. During login, OnSSODone sets
 * IsAuthenticated and reports rejected credentials. The user-details callback stores the user,
 * starts the avatar and rank fetches, and pulls the saved profile, replacing the local one when
 * the remote copy is newer. Setting User or Avatar raises a change event.
 */
using UnityEngine;
using TorsaNix.Foundation;
using TorsaNix.RestApi;
using TorsaNix.OAuth2;
using System;
using TorsaNix.Web;
using System.Collections.Generic;
using LorvaTor.SaveModule;
using com.zenmerix;

/// <summary>
/// Wraps the TorsaNix REST endpoints. Login runs in three steps: start the user-details request,
/// receive the authenticate delegate through HandleSSO, then send the credentials.
/// </summary>
public class RestAPIHandler
{

    private Sprite m_Avatar;
    private User m_User;

    /// <summary>
    /// Failure callback of the pending login; OnSSODone invokes it on rejected credentials and
    /// clears it in every case.
    /// </summary>
    private Action<WebError> m_ConnectionFailCallback;
    /// <summary>
    /// Delegates handed over by the gate through HandleSSO; each call to the handler replaces them.
    /// </summary>
    private Action<string, string, Action<OAuthError>> m_Authenticate;
    private Action m_OnSuccess;
    private Action m_OnAbort;

    /// <summary>
    /// The login's user-details request, kept so OnSSODone can abort it when the credentials are
    /// rejected.
    /// </summary>
    private GetUserDetailsEndpoint m_Endpoint;
    public event Action OnUserChanged;
    public event Action OnAvatarChanged;

    public RestAPIHandler()
    {
        IsAuthenticated = false;
    }

    public Sprite Avatar
    {
        get { return m_Avatar; }
        private set
        {
            m_Avatar = value;
            // Raised on every assignment, even of the same sprite, unlike User, which only raises
            // on a change.
            if (OnAvatarChanged != null)
                OnAvatarChanged();
        }
    }

    public User User
    {
        get { return m_User; }
        private set
        {
            // Assigning the same user again raises no event.
            if (m_User == value)
                return;

            m_User = value;
            if (null != OnUserChanged)
                OnUserChanged();
        }
    }

    public FetchRank RankInfo { get; set; }

    public bool IsAuthenticated { get; private set; }

    public void Login(string loginName, string password, Action onSuccess, Action<WebError> onFailed)
    {
        LoginEndpoint(onSuccess, onFailed);
        // m_Authenticate is set only once the gate has called HandleSSO; while it is still null,
        // no credentials are sent in this call.
        if (m_Authenticate != null)
            m_Authenticate(loginName, password, OnSSODone);
        // Stored for OnSSODone, which is the path that reports rejected credentials to the caller.
        m_ConnectionFailCallback = onFailed;
    }

    public void Abort()
    {
        // Needs HandleSSO to have run first, since m_OnAbort is otherwise null.
        m_OnAbort();
        IsAuthenticated = false;
        User = null;
    }

    public void Logout()
    {
        CoreApplication.Instance.OAuthGate.LogOut();
        IsAuthenticated = false;
        // Clearing User raises OnUserChanged if a user was set.
        User = null;
    }

    public void CreateNewAccount(string loginUsername, string password, string emailAddress, bool subscribeToNewletter, Action onSuccess = null, Action<WebError> onFailure = null)
    {
        CoreApplication core = CoreApplication.Instance;
        core.OAuthGate.SetSSOHandler(HandleSSO);
        UserSignUpEndpoint e = new UserSignUpEndpoint(CoreApplication.Instance.OAuthGate, CoreApplication.Instance.NetworkParameters, loginUsername, password, emailAddress, subscribeToNewletter);
        // The sign-up result is discarded; only the error decides which callback runs.
        e.Execute((result, webError) => { OnEndpointComplete(webError, onSuccess, onFailure); });
    }

    public void SearchByEmail(string emailAddress, Extras extras = Extras.None, Action<List<UserSearchResult>> onSuccess = null, Action<WebError> onFailure = null)
    {
        CoreApplication core = CoreApplication.Instance;
        // Unlike most calls here, this one does not register HandleSSO before executing.
        SearchByEmailEndpoint e = new SearchByEmailEndpoint(core.OAuthGate, core.NetworkParameters, emailAddress, extras);
        e.Execute((result, webError) => { OnEndpointComplete(result, webError, onSuccess, onFailure); });
    }

    private void LoginEndpoint(Action onSuccess = null, Action<WebError> onFailed = null)
    {
        CoreApplication core = CoreApplication.Instance;
        core.OAuthGate.SetSSOHandler(HandleSSO);
        m_Endpoint = new GetUserDetailsEndpoint(CoreApplication.Instance.OAuthGate, CoreApplication.Instance.NetworkParameters, Extras.None);
        m_Endpoint.Execute(delegate (User result, WebError webError)
        {
            // On an error, IsAuthenticated and User keep their previous values.
            if (webError != null)
            {
                if (onFailed != null)
                    onFailed(webError);
                return;
            }

            IsAuthenticated = true;
            User = result;
            // Uses -1 as the player id; OnImageFetched stores the downloaded sprite in Avatar,
            // which raises OnAvatarChanged.
            LorvaTor.EltaVio.NordadexManager.Instance.FetchPlayerAvatar(User.Avatar, -1, OnImageFetched);
            // Once we are logged in, we fetch the rankinfo
            GetUserRankInfo(User.UserId, OnRankFetched);            

            // onSuccess runs before the profile download starts, so the caller cannot rely on the
            // profile being merged yet.
            if (onSuccess != null)
                onSuccess();

            Get<YourGameProfile>((profile) =>
            {
                // Example: a remote LastSaveTime of 200 against a local 150 replaces and saves the
                // local profile; an equal, older or missing remote profile keeps the local one,
                // and download errors are ignored.
                if (profile != null && profile.LastSaveTime > ApplicationManager.Instance.Configuration.Profile.LastSaveTime)
                {
                    ApplicationManager.Instance.Configuration.Profile = profile;
                    ApplicationManager.Instance.SaveGameConfiguration(false);
                }
            });
        });
    }

    public void ResetPassword(int userId, Action onSuccess = null, Action<WebError> onFailed = null)
    {
        CoreApplication core = CoreApplication.Instance;
        ResetPasswordEndpoint e = new ResetPasswordEndpoint(core.OAuthGate, core.NetworkParameters, userId);
        core.OAuthGate.SetSSOHandler(HandleSSO);
        e.Execute(webError => { OnEndpointComplete(webError, onSuccess, onFailed); });
    }

    public void GetUserRankInfo(int userId, Action<FetchRank> onSuccess = null, Action<WebError> onFailed = null)
    {
        CoreApplication core = CoreApplication.Instance;
        RentaBex.Common.Plugin.Domain.Data.NetworkParameters networkParameters = core.NetworkParameters;
        // The rank request uses the game type from the network parameters along with the user id.
        FetchRankEndpoint endpoint = new FetchRankEndpoint(core.OAuthGate, networkParameters, userId, networkParameters.GameType);
        endpoint.Execute((result, webError) => { OnEndpointComplete(result, webError, onSuccess, onFailed); });
    }

    private void OnRankFetched(FetchRank fetchRank)
    {
        RankInfo = fetchRank;
    }

    // userID = -1 will fetch user infos that are connected
    public void FetchUserInfo(Action<User> onSuccess = null, Action<WebError> onFailed = null, int userID = -1)
    {   
        CoreApplication core = CoreApplication.Instance;
        core.OAuthGate.SetSSOHandler(HandleSSO);
        GetUserDetailsEndpoint e = null;
        RentaBex.Common.Plugin.Domain.Data.NetworkParameters networkParameters = core.NetworkParameters;
        OAuthGate gate = core.OAuthGate;
        // Any id other than -1 requests that user; -1 requests the currently connected user.
        if (userID != -1)
        {
            // Preferred
            e = new GetUserDetailsEndpoint(gate, networkParameters, userID, Extras.None);
        }
        else
            e = new GetUserDetailsEndpoint(gate, networkParameters, Extras.None);
        e.Execute((result, webError) => { OnEndpointComplete(result, webError, onSuccess, onFailed); });
    }

    public void GetRankLeaderboardInfo(string gameVariant, Action<List<FetchGameRank>> onSuccess = null, Action<WebError> onFailed = null)
    {
        CoreApplication core = CoreApplication.Instance;
        core.OAuthGate.SetSSOHandler(HandleSSO);
        // The leaderboard request always uses the established ranking type.
        FetchGameRankEndpoint e = new FetchGameRankEndpoint(CoreApplication.Instance.OAuthGate, CoreApplication.Instance.NetworkParameters, gameVariant, RankingType.established, 0, 20);
        e.Execute((result, webError) => { OnEndpointComplete(result, webError, onSuccess, onFailed); });
    }

    public void GetPlayerAchievementInfo(string gameName, Action<List<Award>> onSuccess = null, Action<WebError> onFailed = null)
    {
        CoreApplication core = CoreApplication.Instance;
        core.OAuthGate.SetSSOHandler(HandleSSO);
        // Reads the user id through the manager singleton's RestApi.User, so a user must be set
        // before this call.
        GetAwardsEndpoint e = new GetAwardsEndpoint(CoreApplication.Instance.OAuthGate, CoreApplication.Instance.NetworkParameters, LorvaTor.EltaVio.NordadexManager.Instance.RestApi.User.UserId, gameName, null, -1, -1, -1);
        e.Execute((result, webError) => { OnEndpointComplete(result, webError, onSuccess, onFailed); });
    }

    public void AddAchievementInfo(string achievementName, Action onSuccess = null, Action<WebError> onFailed = null)
    {
        CoreApplication core = CoreApplication.Instance;
        core.OAuthGate.SetSSOHandler(HandleSSO);
        Award[] awards = { new Award(achievementName, -1, -1, null) };
        AddAwardsEndpoint e = new AddAwardsEndpoint(CoreApplication.Instance.OAuthGate, CoreApplication.Instance.NetworkParameters, awards);
        e.Execute(webError => { OnEndpointComplete(webError, onSuccess, onFailed); });
    }

    public void Post<T>(T data, Action onSuccess = null, Action<WebError> onFailed = null) where T : BaseSave
    {
        CoreApplication core = CoreApplication.Instance;
        core.OAuthGate.SetSSOHandler(HandleSSO);

        // The object is serialised with JsonUtility and sent under the key "Content", the same key
        // Get reads back, and both use the name "Template".
        string json = JsonUtility.ToJson(data);
        Dictionary<string, string> postedData = new Dictionary<string, string>();
        postedData.Add("Content", json);

        SetGameDataEndpoint e = new SetGameDataEndpoint(CoreApplication.Instance.OAuthGate, CoreApplication.Instance.NetworkParameters, "Template", postedData);
        // The save result is discarded; only the error decides which callback runs.
        e.Execute((result, webError) => { OnEndpointComplete(webError, onSuccess, onFailed); });
    }

    public void Get<T>(Action<T> onSuccess = null, Action<string> onFailed = null) where T : BaseSave
    {
        CoreApplication core = CoreApplication.Instance;
        core.OAuthGate.SetSSOHandler(HandleSSO);

        GetGameDataEndpoint e = new GetGameDataEndpoint(CoreApplication.Instance.OAuthGate, CoreApplication.Instance.NetworkParameters, "Template");
        e.Execute((result, webError) => 
        {
            // Fails when there is an error or no "Content" key; onFailed then gets the error text,
            // or null when only the key is missing.
            if (webError != null || !result.ContainsKey("Content"))
            {
                if (onFailed != null)
                    onFailed(webError != null ? webError.error : null);
                return;
            }
            var Json = result["Content"];
            // JsonUtility fills the serialisable fields of T from the stored JSON.
            T retreivedProfile = JsonUtility.FromJson<T>(Json);
            if (onSuccess != null)
                onSuccess(retreivedProfile);
        });
    }

    private void OnImageFetched(Sprite sprite)
    {
        Avatar = sprite;
    }

    private void HandleSSO(Action<string, string, Action<OAuthError>> authenticate, Action onSuccess, Action onAbort)
    {
        m_Authenticate = authenticate;
        m_OnSuccess = onSuccess;
        m_OnAbort = onAbort;
    }

    private void OnSSODone(OAuthError error)
    {
        // Authentication succeeds exactly when the gate reports no error.
        IsAuthenticated = error == null;
        if (IsAuthenticated)
        {
            m_OnSuccess();
        }
        else
        {
            // Stops the pending user-details request of the login before the failure is reported.
            m_Endpoint.Abort();
            // Status 401 is logged as a bad login and password; other errors log their
            // description.
            if (error.status == 401)
            {
                Debug.Log("Bad login/password combination");
            }
            else
            {
                Debug.Log(error.error_description);
            }

            if (m_ConnectionFailCallback != null)
                m_ConnectionFailCallback(error);
        }
        // Cleared in both branches so a later SSO result cannot report to an earlier login's
        // callback.
        m_ConnectionFailCallback = null;
        Debug.Log("OnSSODone");
    }

    private void OnEndpointComplete(WebError webError, Action onSuccess = null, Action<WebError> onFailed = null)
    {
        if (webError != null)
        {
            if (onFailed != null)
                onFailed(webError);
            return;
        }

        if (onSuccess != null)
            onSuccess();
    }

    /// <summary>
    /// Passes a single result object through unchanged on success.
    /// </summary>
    private void OnEndpointComplete<ResultType>(ResultType result, WebError webError, Action<ResultType> onSuccess = null, Action<WebError> onFailed = null) where ResultType : class
    {
        if (webError != null)
        {
            if (onFailed != null)
                onFailed(webError);
            return;
        }

        if (onSuccess != null)
            onSuccess(result);
    }

    private void OnEndpointComplete<ResultType>(PaginatedResult<ResultType> result, WebError webError, Action<List<ResultType>> onSuccess = null, Action<WebError> onFailed = null) where ResultType : class
    {
        if (webError != null)
        {
            if (onFailed != null)
                onFailed(webError);
            return;
        }

        if (onSuccess != null)
        {
            // Copies the page's Elements into a new list, so the callback receives a List rather
            // than the paginated result.
            List<ResultType> userList = new List<ResultType>(result.Elements);
            onSuccess(userList);
        }
    }
}


namespace RentaBex.Common.Plugin.Network
{
    /// <summary>
    /// Serializable lets JsonUtility fill it; the shape matches a response whose data object holds
    /// a user object.
    /// </summary>
    [Serializable]
    public class RestAPIResponseUser
    {
        public RestAPIData data;
    }

    [Serializable]
    public class RestAPIData
    {
        public RestAPIUser user;
    }
}
