using LorvaTor;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using BestHTTP.JSON;
using UnityEngine.Assertions;

/// <summary>
/// Hold the online version of the application to be compare with the live version.
/// This scriptable object is used in the ApplicationManager.
/// </summary>
public class OnlineVersion : ScriptableObject
{
    [Header("Online Version")]
    [Tooltip("Security Online Version Number To synchronyze all application")]
    public int OnlineApplicationVersion;
}

public class OnlineVersionChecker : MonoBehaviour
{
    private bool m_AreDataAcquired;

    [Tooltip("URL of the bucket where we can fetch the OnlineVersion data.")]
    [SerializeField] protected string _BucketURL = "https://game-data.example/";

    [Tooltip("Name of the file storing data of online version.")]
    [SerializeField] protected string _FileName = "OnlineVersion.json";

    [Tooltip("JSON key containing the online version.")]
    [SerializeField] protected string _VersionKey = "OnlineVersion";

    /// <summary>
    /// -1 marks that no version has been read yet.
    /// </summary>
    private int m_ServerVersion = -1;

    /// <summary>
    /// Get the online version.
    /// </summary>
    /// <param name="callback">Callback when the version is received. Return the latest version number and a flag specifying whether it is actually the latest version.</param>
    public void HasLatestVersion(Action<bool/*requestSucceeded*/, bool/*HasLatestVersion*/> callback)
    {
        // The local version is read from the ApplicationManager instance when the answer arrives.
        GetOnlineVersion(
        (success, version) =>
        {
            HasLatestVersionCallback(success, version, callback);
        });
    }

    /// <summary>
    /// Check the online version against the local version to resolve if it is the latest version.
    /// </summary>
    /// <param name="success">Does the fetching operation succeeded or not.</param>
    /// <param name="version">The fetched online version number. This param is only used when the fetching request succeeded.</param>
    /// <param name="aCallback">Callback when the version is received. Return the latest version number and a flag specifying whether it is actually the latest version.</param>
    private void HasLatestVersionCallback(bool success, int version, Action<bool, bool> aCallback)
    {
        if(aCallback != null)
        {
            // Latest means the online number is not greater than the local one; a failed request
            // always reports false.
            aCallback.Invoke(success, success ? version <= MonoSingleton<ApplicationManager>.Instance.OnlineVersion.OnlineApplicationVersion : false);
        }
    }

    /// <summary>
    /// Get the online version.
    /// </summary>
    /// <param name="aCallback">Callback when the version is received. Return the latest version number.</param>
    public void GetOnlineVersion(Action<bool/*requestSucceeded*/, int/*onlineVersion*/> aCallback)
    {
        // Once a version has been read, it is returned from memory and no new request is made.
        if(m_AreDataAcquired)
        {
            if(aCallback != null)
            {
                aCallback.Invoke(true, m_ServerVersion);
            }
            return;
        }

        // A new request is made on every call until one succeeds, so concurrent calls can start
        // several requests.
        FetchJSONData(aCallback);
    }

    /// <summary>
    /// Start fetching process for the online version number and then call callback when the request was resolved.
    /// </summary>
    /// <param name="aCallback">Callback to call when the request ended. Return the request status (success or failure) and the received online version number</param>
    private void FetchJSONData(Action<bool, int> aCallback)
    {
        StartCoroutine(FetchJSONDataCoroutine(aCallback));
    }

    /// <summary>
    /// Fetch the online version number and store it in the inner variable m_ServerVersion. Call the callback at the end.
    /// </summary>
    /// <param name="aCallback">Callback to call when the request ended. Return the request status (success or failure) and the received online version number</param>
    private IEnumerator FetchJSONDataCoroutine(Action<bool/*success*/, int/*onlineVersion*/> aCallback)
    {
        // The address is a plain concatenation, so the bucket URL needs its trailing slash.
        WWW www = new WWW(_BucketURL + _FileName);

        yield return www;

        // On a network error the callback gets false and -1.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            m_AreDataAcquired = false;
        }
        else
        {
            bool success = false;
            Dictionary<string, object> data = Json.Decode(www.text, ref success) as Dictionary<string, object>;

            // A body that does not decode as a JSON object leaves the data unacquired.
            if (success)
            {
                DecriptJson(data as Dictionary<string, object>);
            }
        }

        if(aCallback != null)
        {
            // -1 is passed whenever no version has been acquired.
            aCallback.Invoke(m_AreDataAcquired, m_AreDataAcquired ? m_ServerVersion : -1);
        }
    }

    /// <summary>
    /// Parse and store the online version number.
    /// </summary>
    /// <param name="aData">The json object contaning the server version.</param>
    private void DecriptJson(Dictionary<string, object> aData)
    {
        if (aData.ContainsKey(_VersionKey))
        {
            // int.Parse throws if the stored value is not an integer.
            m_ServerVersion = int.Parse(aData[_VersionKey].ToString());
            // Set only when the key is found, so a missing key counts as a failure.
            m_AreDataAcquired = true;
        }
    }
}

/// <summary>
/// Terraforming Mars specialization of OnlineVersionChecker.
/// Specify the key to get the online version and verify all the necessary dependencies.
/// </summary>
public class TM_OnlineVersionChecker : OnlineVersionChecker
{
    /// <summary>
    /// Ensure thet TM_CoreApplication is well set before using TM_OnlineVersionChecker.
    /// </summary>
    private void Start()
    {
        // Runs in Start, so a request made before Start still uses the serialized key.
        _BucketURL = TorsaNix.Foundation.CoreApplication.Instance.NetworkParameters.VersionFileBaseUrl;
        TM_CoreApplication thisApplication = TorsaNix.Foundation.CoreApplication.Instance as TM_CoreApplication;
        if(null == thisApplication)
        {
            Debug.LogErrorFormat("No {0} could be found.", typeof(TM_CoreApplication).Name);
            return;
        }

        // The version key becomes the configuration's name.
        _VersionKey = thisApplication.Configuration.name;
    }
}
