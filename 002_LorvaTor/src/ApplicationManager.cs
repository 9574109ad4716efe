/*
 * Boots the application and owns the persisted BaseConfiguration. Initialize sets the frame rate
 * and instantiates the manager prefabs. OnAppInitializationDone then loads the configuration,
 * applies the language and audio volumes, and logs the boot, so Configuration is null until it has
 * run. The UI event handlers write into Configuration.Settings and persist it through
 * SaveGameConfiguration. The static scalers divide or multiply durations and animator speeds by
 * the saved AnimationSpeedFactor.
 */
using Newtonsoft.Json;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.Audio;
using LorvaTor.Events;
using LorvaTor.VersionModule;
using LorvaTor.SaveModule;
using LorvaTor.ScreenModule;
using LorvaTor.Localization;
using LorvaTor.Variables;

using System.Collections.Generic;
using System;
using UnityEngine;

public class ApplicationManager : MonoSingleton<ApplicationManager>
{
    #region Serialized Fields
    [Header("Online versioning")]
    public OnlineVersion OnlineVersion;

    [SerializeField]
    TM_OnlineVersionChecker m_OnlineVersionChecker;

    /// <summary>
    /// Passed to RebindScriptableVariables every time the configuration is loaded or created.
    /// </summary>
    [Header("Scriptable Variables")]
    [SerializeField]
    FloatVariableList m_AnimationSpeedList;

    /// <summary>
    /// The settings getters below compare incoming events against these assets to decide which
    /// setting to return.
    /// </summary>
    [Header("Game events")]
    // Other settings
    [SerializeField]
    GameEvent SoundVolumeEvent;
    [SerializeField]
    GameEvent SoundVolumeReleaseEvent;
    [SerializeField]
    GameEvent MusicVolumeEvent;
    [SerializeField]
    GameEvent MusicVolumeReleaseEvent;
    [SerializeField]
    GameEvent DisableConfirmEvent;
    [SerializeField]
    GameEvent AutomaticallyEndTurnEvent;
    [SerializeField]
    GameEvent EnablePlanetShiftEvent;
    [SerializeField]
    GameEvent AnimationSpeedEvent;

    /// <summary>
    /// Each prefab is instantiated once in Initialize.
    /// </summary>
    [Header("Managers")]
    [SerializeField]
    GameManager GameManagerPrefab;
    [SerializeField]
    AmplitudeManager AmplitudeManagerPrefab;
    [SerializeField]
    OneSignalManager OneSignalManagerPrefab;
    [SerializeField]
    SaveGameManager SaveGamesManagerPrefab;

    /// <summary>
    /// Read by OnApplicationQuit; when false and the player is logged in, quitting is cancelled and
    /// AskToQuit is set to true.
    /// </summary>
    [Header("Other")]
    public bool AllowQuitting;
    public bool AskToQuit;
    #endregion

    /// <summary>
    /// Used both as the load key and as the SaveFileName of a newly created configuration, so saves
    /// and loads target the same file.
    /// </summary>
    const string CONFIGURATION_FILE_NAME = "Configuration";

    [SerializeField, Tooltip("Target FPS")]
    private int targetFrameRate = 60;

    /// <summary>
    /// Initialize assigns this value to Application.targetFrameRate.
    /// </summary>
    [SerializeField, Tooltip("Target FPS on mobile platforms")]
    private int targetFrameRateMobile = 30;

    #region Properties
    /// <summary>
    /// Stays null until LoadConfiguration runs, so any setting read before OnAppInitializationDone
    /// would fail.
    /// </summary>
    public BaseConfiguration Configuration { get; private set; }
    public TM_OnlineVersionChecker OnlineVersionChecker { get { return m_OnlineVersionChecker; } }
    public FloatVariableList AnimationSpeedList { get { return m_AnimationSpeedList; } }
    #endregion

    #region Methods
    public void Initialize()
    {
        Application.targetFrameRate = targetFrameRateMobile;
        Instantiate(GameManagerPrefab);
        Instantiate(AmplitudeManagerPrefab);
        Instantiate(SaveGamesManagerPrefab);
        Instantiate(OneSignalManagerPrefab);
    }

    /// <summary>
    /// Order matters: the configuration must be loaded before AmplitudeManager is initialized and
    /// before language and volumes are read from Configuration.Settings.
    /// </summary>
    public virtual void OnAppInitializationDone()
    {
        // init dedicated managers

        TM_AmplitudeManager.Instance.Initialize();
        LoadConfiguration();
        AmplitudeManager.Instance.Initialize();

        ScreenManager.Instance.ShowScreen(EScreen.BackgroundScreen, string.Empty);

        // Set the localization language
        if(!string.IsNullOrEmpty(Configuration.Settings.Language))
        {
            LocalizationInterface.Language = Configuration.Settings.Language;
        }
        else
        {
            // With no stored language, the localization library's current language is adopted and
            // saved, so later launches take the first branch.
            LocalizationInterface.Language = I2.Loc.LocalizationManager.CurrentLanguage;
            Configuration.Settings.Language = LocalizationInterface.Language;

            SaveGameConfiguration();
        }

        #region Volume Changed
        // Set the volume for the audio categories.
        AudioInterface.ChangeCategoryVolume("SFX", Configuration.Settings.SoundVolumePercentage);
        // Startup applies the saved volumes here; afterwards only the slider handlers change them.
        AudioInterface.ChangeCategoryVolume("Music", Configuration.Settings.MusicVolumePercentage);
        #endregion

        TM_AmplitudeManager.Instance.LogAppBoot("boot");
    }

    /// <summary>
    /// Unity calls this on quit. A logged-in player without AllowQuitting has the quit cancelled
    /// and the main lobby exited.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (TM_NordadexManager.Instance.IsLoggedIn() && !AllowQuitting)
        {
            Application.CancelQuit();
            TM_NordadexManager.Instance.ServerConnection.ExitMainLobby();

            AskToQuit = true;
        }
    }

    /// <summary>
    /// Any exception from Load is caught. Only JSON errors reset and log; other exceptions leave
    /// Configuration unchanged, so on the first call it stays null and a fresh configuration is
    /// created below.
    /// </summary>
    void LoadConfiguration()
    {
        try
        {
            Configuration = SaveManager.Instance.Load<BaseConfiguration>(CONFIGURATION_FILE_NAME);
        }
        catch (Exception ex)
        {
            // In case modification were made on the SettingsSaveModule, the deserialization will throw an exception
            // We need to reset the BaseConfiguration in this case, else, the player would never be able to launch the game
            // again if he doesn't remove his save file.
            if (ex is JsonSerializationException || ex is JsonReaderException)
            {
                Configuration = null;
                Debug.LogErrorFormat("Configuration deserialization threw an error, Configuration will be reset.\r\nError: {0}", ex);
            }
        }
        
        // Reached whether Load returned null or the catch block reset it. The new configuration is
        // saved at once so the next launch finds a file.
        if (Configuration == null)
        {
            Configuration = new BaseConfiguration();
            Configuration.SaveFileName = CONFIGURATION_FILE_NAME;
            // Records the application version the configuration was first created under.
            Configuration.StartVersionName = VersionManager.ApplicationVersionNumber.GetVersionStr();

            Configuration.Settings.RebindScriptableVariables(m_AnimationSpeedList);

            SaveManager.Instance.Save(Configuration);
        }
        else
        {
            // Both branches rebind the settings to m_AnimationSpeedList before anything reads
            // AnimationSpeedFactor, including the static scalers.
            Configuration.Settings.RebindScriptableVariables(m_AnimationSpeedList);
        }

        // SaveGameManager is initialized only after Configuration exists.
        SaveGameManager.Instance.Initialize();
    }

    /// <summary>
    /// Each step is guarded by IsInstantiated, so calling this early simply skips the unavailable
    /// part. The profile is posted to the server only when requested and the player is logged in.
    /// </summary>
    public void SaveGameConfiguration(bool aCloudSaveProfile = false)
    {
        // we make sure the configuration is instantiated  (that the load has been done before executing the save)
        if (SaveManager.IsInstantiated)
        {
            SaveManager.Instance.Save(Configuration);
        }

        // just for security, we make sure we have the save game manager instantiated
        if (SaveGameManager.IsInstantiated)
        {
            SaveGameManager.Instance.SaveCurrentGame();
        }

        if (aCloudSaveProfile)
        {
            if (NordadexManager.IsInstantiated && TM_NordadexManager.Instance.IsLoggedIn())
            {
                TM_NordadexManager.Instance.RestApi.Post(MonoSingleton<ApplicationManager>.Instance.Configuration.Profile);
            }
        }
    }

    /// <summary>
    /// Adds without a duplicate check and saves immediately.
    /// </summary>
    public void AddGameToIgnore(long aGameId)
    {
        Configuration.GameToIgnore.Add(aGameId);
        SaveManager.Instance.Save(Configuration);
    }

    /// <summary>
    /// Keeps only ignored ids that still appear in aGameId. Iterating backwards lets RemoveAt run
    /// without skipping entries. For example, an ignore list [5, 7, 9] with aGameId [7] removes 9
    /// and then 5, leaving [7], and saves once. An empty aGameId clears the whole list.
    /// </summary>
    public void CleanGameToIgnore(List<long> aGameId)
    {
        bool anyGameRemoved = false;

        for (int i = Configuration.GameToIgnore.Count - 1; i >= 0; --i)
        {
            if (!aGameId.Contains(Configuration.GameToIgnore[i]))
            {
                Configuration.GameToIgnore.RemoveAt(i);
                anyGameRemoved = true;
            }
        }

        if (anyGameRemoved)
        {
            SaveManager.Instance.Save(Configuration);
        }
    }

    /// <summary>
    /// Helper function for the card exposure time.
    /// </summary>
    /// <param name="aInput">The original value</param>
    /// <returns>A number scaled according to the injected AnimationSpeedFactor</returns>
    public static float CardExposureDurationScaler(float aInput)
    {
        // A factor below 1 yields an infinite exposure. For example, a factor of 0.5 gives
        // Infinity, while a factor of 2 with an input of 4 gives 2 through FeedbackDurationScaler.
        if(MonoSingleton<ApplicationManager>.Instance.Configuration.Settings.AnimationSpeedFactor.Value < 1f)
        {
            return Mathf.Infinity;
        }

        return FeedbackDurationScaler(aInput);
    }

    public static float FeedbackDurationScaler(float aInput)
    {
        // Durations shrink as the factor grows: an input of 3 with a factor of 1.5 gives 2.
        float output = aInput / MonoSingleton<ApplicationManager>.Instance.Configuration.Settings.AnimationSpeedFactor.Value;
        return output;
    }

    public static float FeedbackAnimatorScaler(float aInput)
    {
        // Animator speeds grow with the factor: an input of 1 with a factor of 2 gives 2.
        float output = aInput * MonoSingleton<ApplicationManager>.Instance.Configuration.Settings.AnimationSpeedFactor.Value;
        return output;
    }

    public float GetFloatSettingValueByEvent(GameEvent aGameEvent)
    {
        if(aGameEvent != null)
        {
            if (aGameEvent == SoundVolumeEvent)
            {
                return Configuration.Settings.SoundVolumePercentage;
            }
            else if (aGameEvent == MusicVolumeEvent)
            {
                return Configuration.Settings.MusicVolumePercentage;
            }
        }

        // Returns -1 for a null event or one that matches neither volume event.
        return -1f;
    }

    public bool GetBoolSettingValueByEvent(GameEvent aGameEvent)
    {
        if (aGameEvent != null)
        {
            if (aGameEvent == DisableConfirmEvent)
            {
                return Configuration.Settings.DoDisableConfirmDialogs;
            }
            else if (aGameEvent == AutomaticallyEndTurnEvent)
            {
                return Configuration.Settings.DoAutomaticallyEndTurn;
            }
            else if (aGameEvent == EnablePlanetShiftEvent)
            {
                return Configuration.Settings.DoEnablePlanetShift;
            }
        }

        // The fallback false cannot be told apart from a setting that is actually false.
        return false;
    }

    /// <summary>
    /// Live preview while the slider moves: it changes the audio only and does not persist.
    /// OnSoundVolumeChangeWhenRelease stores and saves the value.
    /// </summary>
    public void OnSoundVolumeChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
    {
        SliderSettingsChangedArgs castedArgs = aArgs as SliderSettingsChangedArgs;
        if (castedArgs == null)
        {
            Debug.LogError("Arguments sent were null or were unable to casted to SliderSettingsChangedArgs!");
            return;
        }

        AudioInterface.ChangeCategoryVolume("SFX", castedArgs.NewValue);
    }

    public void OnSoundVolumeChangeWhenRelease(UnityEngine.Object aSender, UnityEngine.Object aArgs)
    {
        SliderSettingsChangedArgs castedArgs = aArgs as SliderSettingsChangedArgs;
        if (castedArgs == null)
        {
            Debug.LogError("Arguments sent were null or were unable to casted to SliderSettingsChangedArgs!");
            return;
        }

        // Stored only on release, so dragging a slider does not trigger a save on every change.
        Configuration.Settings.SoundVolumePercentage = castedArgs.NewValue;

        SaveGameConfiguration();
    }

    /// <summary>
    /// Music counterpart of OnSoundVolumeChange; it previews without saving.
    /// </summary>
    public void OnMusicVolumeChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
    {
        SliderSettingsChangedArgs castedArgs = aArgs as SliderSettingsChangedArgs;
        if (castedArgs == null)
        {
            Debug.LogError("Arguments sent were null or were unable to casted to SliderSettingsChangedArgs!");
            return;
        }

        AudioInterface.ChangeCategoryVolume("Music", castedArgs.NewValue);
    }

    public void OnMusicVolumeChangeWhenRelease(UnityEngine.Object aSender, UnityEngine.Object aArgs)
    {
        SliderSettingsChangedArgs castedArgs = aArgs as SliderSettingsChangedArgs;
        if (castedArgs == null)
        {
            Debug.LogError("Arguments sent were null or were unable to casted to SliderSettingsChangedArgs!");
            return;
        }

        // Music counterpart of the sound release handler; it stores and saves.
        Configuration.Settings.MusicVolumePercentage = castedArgs.NewValue;

        SaveGameConfiguration();
    }

    /// <summary>
    /// Toggle handlers store the new value and save immediately, with no separate preview step.
    /// </summary>
    public void OnDisableConfirmChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
    {
        ToggleSettingsChangedArgs castedArgs = aArgs as ToggleSettingsChangedArgs;
        if (castedArgs == null)
        {
            Debug.LogError("Arguments sent were null or were unable to casted to ToggleSettingsChangedArgs!");
            return;
        }

        Configuration.Settings.DoDisableConfirmDialogs = castedArgs.NewValue;
        SaveGameConfiguration();
    }

    public void OnAutomaticallyEndTurnChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
    {
        ToggleSettingsChangedArgs castedArgs = aArgs as ToggleSettingsChangedArgs;
        if (castedArgs == null)
        {
            Debug.LogError("Arguments sent were null or were unable to casted to ToggleSettingsChangedArgs!");
            return;
        }

        Configuration.Settings.DoAutomaticallyEndTurn = castedArgs.NewValue;
        SaveGameConfiguration();
    }

    public void OnEnablePlanetShiftChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
    {
        ToggleSettingsChangedArgs castedArgs = aArgs as ToggleSettingsChangedArgs;
        if (castedArgs == null)
        {
            Debug.LogError("Arguments sent were null or were unable to casted to ToggleSettingsChangedArgs!");
            return;
        }

        Configuration.Settings.DoEnablePlanetShift = castedArgs.NewValue;
        SaveGameConfiguration();
    }

    public void OnAnimationSpeedChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
    {
        AnimationSpeedSettingsChangedArgs castedArgs = aArgs as AnimationSpeedSettingsChangedArgs;
        if (castedArgs == null)
        {
            Debug.LogError("Arguments sent were null or were unable to casted to AnimationSpeedSettingsChangedArgs!");
            return;
        }

        // Replaces the stored factor that the static scalers and CardExposureDurationScaler read,
        // then saves it.
        Configuration.Settings.AnimationSpeedFactor = castedArgs.NewValue;
        SaveGameConfiguration();
    }
    #endregion
}
