/*
 * Persistent profile and configuration types for the game, marked [Serializable] so they can be
 * saved. BaseConfiguration is the top-level saved object: it owns the application settings, a
 * profile, local and online game data, achievement progress and user statistics, each created with
 * a default instance so a fresh configuration has no null members. ApplicationSettings keeps
 * audio, language, prompt and gameplay preferences, plus one ScriptableObject reference that must
 * be rebound after loading.
 */
using LorvaTor;
using LorvaTor.SaveModule;
using LorvaTor.Variables;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class YourGameProfile : BaseSave
{
    public YourGameProfile()
    {
    }
}

[Serializable]
public class ApplicationSettings
{
    public bool NotificationsOn;

    public float MusicVolumePercentage = 1f;

    public float SoundVolumePercentage = 1f;

    public int BootCount;

    public string Language = string.Empty;

    public int TotalGamesPlayed;

    public int LastRateCheck;

    public bool HasRated;

    public bool TutorialDone;

    public bool DoDisableConfirmDialogs;

    public bool DoEnablePlanetShift = true;

    public bool DoAutomaticallyEndTurn;

    public FloatVariable AnimationSpeedFactor;

    public ApplicationSettings()
    {
    }

    /// <summary>
    /// Restores AnimationSpeedFactor to an entry from the supplied list by matching the asset's
    /// name. A saved factor named "Fast" resolves to the list entry named "Fast". If nothing
    /// matches, or no factor was stored, the first list entry is used, so the list must not be
    /// empty.
    /// </summary>
    public void RebindScriptableVariables(FloatVariableList aAnimationSpeedList)
    {
        if (this.AnimationSpeedFactor == null)
        {
            this.AnimationSpeedFactor = aAnimationSpeedList[0];
            return;
        }
        FloatVariable floatVariable = aAnimationSpeedList.List.Find((FloatVariable animSpeed) => animSpeed.name == this.AnimationSpeedFactor.name);
        this.AnimationSpeedFactor = floatVariable ?? aAnimationSpeedList[0];
    }
}

[Serializable]
public class BaseConfiguration : BaseSave
{
    public YourGameProfile Profile = new YourGameProfile();

    public string BaseProfileName;

    public ApplicationSettings Settings = new ApplicationSettings();

    public string DeviceId;

    public int LocalGamesCount;

    public List<LocalGameSave> LocalGames = new List<LocalGameSave>();

    public OnlineGameParameters OnlineFilter = new OnlineGameParameters();

    public OnlineGameParameters OnlineGameParameters = new OnlineGameParameters();

    public List<long> GameToIgnore = new List<long>();

    public List<AchievementProgression> AchievementProgression = new List<AchievementProgression>();

    public UserData UserData = new UserData();

    public string StartVersionName = string.Empty;

    public BaseConfiguration() { }
}

[Serializable]
public class BaseProfile : BaseSave
{
    public int ThisIsAnInt;

    public BaseProfile() { }
}
