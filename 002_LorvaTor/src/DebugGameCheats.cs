/*
 * Developer commands for the in-game debug menu that edit a running game. Each Debug-attributed
 * method reads the current game through MonoSingleton<GameManager>.Instance.Game and changes
 * player resources, tags or the three global parameters. Where a HUD element shows the changed
 * value, the method pushes the new value to it right away. The gameplay edits end by making sure
 * the game's IsReplayDisabled flag is true. The parameterless IEnumerable methods at the bottom
 * supply the choices for parameters marked with DebugDropdown, named by the string in each
 * attribute; two more commands tune input drag thresholds.
 */
using LorvaTor;
using LorvaTor.InputModule;
using System;

public static class DebugGameCheats
{
    #region Debug Gameplay

    [Debug(EDebugCategory.Gameplay, "Add Resources")]
    private static void AddResources([DebugDropdown("GetPlayerList")] int aPlayerID, [DebugDropdown("GetResourceList")] EResourceType aResourceType, bool aIsProduction, int aAmount)
    {
        // aIsProduction picks which counter of the same bank entry changes: the production rate or
        // the stock on hand. aAmount reaches either increment call unchanged.
        TM_PlayerProductionResourceData resourceData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerID).ResourceBank[aResourceType];

        if (aIsProduction) resourceData.IncrementProductionQuantityValue(aAmount);
        else resourceData.IncrementQuantityValue(aAmount);

        // Prevents badge disable
        if (!MonoSingleton<GameManager>.Instance.Game.IsReplayDisabled)
        {
            // The flag is written only when it is false, so it ends true after any of these
            // cheats, and a game that already had it set is left as it was.
            MonoSingleton<GameManager>.Instance.Game.IsReplayDisabled =     true;
        }
    }

    [Debug(EDebugCategory.Gameplay, "Add Tag")]
    private static void AddTags([DebugDropdown("GetPlayerList")] int aPlayerID, [DebugDropdown("GetTags")] ETagType aTagType, int aAmount)
    {
        TM_PlayerBoardData tmPlayerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);

        tmPlayerBoardData.TagBank.IncreaseTagQuantity(aTagType, aAmount);
        // Prevents badge disable
        if (!MonoSingleton<GameManager>.Instance.Game.IsReplayDisabled)
        {
            MonoSingleton<GameManager>.Instance.Game.IsReplayDisabled = true;
        }
    }

    [Debug(EDebugCategory.Gameplay, "Change Global Parameter")]
    private static void ChangeGlobalParameter([DebugDropdown("GetGlobalParameters")] EGlobalParameter aGlobalParameter, int aAmount)
    {
        // Enum values not listed in this switch change nothing but still reach the flag update
        // below.
        switch (aGlobalParameter)
        {
            case EGlobalParameter.OceanLevel:
                MonoSingleton<GameManager>.Instance.Game.GameData.OceanLevel.IncreaseValue(aAmount);
                // The counter is set from the stored value after the increment rather than from
                // aAmount, so the HUD shows whatever the parameter object ended up holding.
                MonoSingleton<GameManager>.Instance.Game.HUD.GlobalParameters.OceanTileCounter.SetCounter(MonoSingleton<GameManager>.Instance.Game.GameData.OceanLevel.Value, false);
                break;
            case EGlobalParameter.OxygenLevel:
                MonoSingleton<GameManager>.Instance.Game.GameData.OxygenLevel.IncreaseValue(aAmount);
                MonoSingleton<GameManager>.Instance.Game.HUD.GlobalParameters.OxygenBar.SetLevel(MonoSingleton<GameManager>.Instance.Game.GameData.OxygenLevel.Value, false);
                break;
            case EGlobalParameter.TemperatureLevel:
                MonoSingleton<GameManager>.Instance.Game.GameData.TemperatureLevel.IncreaseValue(aAmount);
                MonoSingleton<GameManager>.Instance.Game.HUD.GlobalParameters.TemperatureBar.SetLevel(MonoSingleton<GameManager>.Instance.Game.GameData.TemperatureLevel.Value, false);
                break;
        }
        // Prevents badge disable
        if (!MonoSingleton<GameManager>.Instance.Game.IsReplayDisabled)
        {
            MonoSingleton<GameManager>.Instance.Game.IsReplayDisabled = true;
        }
    }

    [Debug(EDebugCategory.Gameplay, "Instant Win")]
    private static void InstantWin()
    {
        // Each parameter is raised by 100 and its HUD element is refreshed from the resulting
        // stored value, the same way ChangeGlobalParameter handles a single parameter.
        MonoSingleton<GameManager>.Instance.Game.GameData.OceanLevel.IncreaseValue(100);
        MonoSingleton<GameManager>.Instance.Game.HUD.GlobalParameters.OceanTileCounter.SetCounter(MonoSingleton<GameManager>.Instance.Game.GameData.OceanLevel.Value, false);

        MonoSingleton<GameManager>.Instance.Game.GameData.OxygenLevel.IncreaseValue(100);
        MonoSingleton<GameManager>.Instance.Game.HUD.GlobalParameters.OxygenBar.SetLevel(MonoSingleton<GameManager>.Instance.Game.GameData.OxygenLevel.Value, false);

        MonoSingleton<GameManager>.Instance.Game.GameData.TemperatureLevel.IncreaseValue(100);
        MonoSingleton<GameManager>.Instance.Game.HUD.GlobalParameters.TemperatureBar.SetLevel(MonoSingleton<GameManager>.Instance.Game.GameData.TemperatureLevel.Value, false);
        // Prevents badge disable
        if (!MonoSingleton<GameManager>.Instance.Game.IsReplayDisabled)
        {
            MonoSingleton<GameManager>.Instance.Game.IsReplayDisabled = true;
        }
    }

    [Debug(EDebugCategory.Gameplay, "Drag Threshold")]
    private static void DragThreshold(float aValue)
    {
        // The value is stored exactly as entered, with no scaling by screen density, unlike
        // EventSystemDragThreshold below.
        MonoSingleton<InputManager>.Instance.MaxMagnitudeDragDelta = aValue;
    }

    [Debug(EDebugCategory.Gameplay, "Event System Drag Threshold")]
    private static void EventSystemDragThreshold(int aValue)
    {
        // Scales the entered threshold by the device dpi relative to EventSystemBasePixelPerInch
        // in integer arithmetic; multiplying before dividing keeps precision, and the result is
        // truncated. For example, aValue 5 with a dpi of 320 and a base of 160 gives 5 * 320 / 160
        // = 10 pixels.
        UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold = aValue * (int)MonoSingleton<InputManager>.Instance.dpi / MonoSingleton<InputManager>.Instance.EventSystemBasePixelPerInch;
    }

    #endregion Debug Gameplay

    #region - Debug Game -
    [Debug(EDebugCategory.MainMenu, "Change animation speed")]
    public static void ChangeAnimationSpeed([DebugDropdown("GetAnimationSpeedFactor")] LorvaTor.Variables.FloatVariable aAnimationSpeedFactor)
    {
        // Stores the chosen factor in the settings for later readers; animators already in the
        // scene are updated by the loop below.
        MonoSingleton<ApplicationManager>.Instance.Configuration.Settings.AnimationSpeedFactor = aAnimationSpeedFactor;
        // manually trigger to modify the speed of all animator currently existing
        AnimatorSpeedModifier[] animationModifiers = UnityEngine.Object.FindObjectsOfType<AnimatorSpeedModifier>();
        foreach (AnimatorSpeedModifier modifier in animationModifiers)
        {
            // FindObjectsOfType returns only active objects, so modifiers on inactive objects are
            // not notified here; null is passed as the sender argument.
            modifier.OnAnimationSpeedFactorChanged(null, aAnimationSpeedFactor);
        }
    }

    private static System.Collections.IEnumerable GetAnimationSpeedFactor()
    {
        // Feeds the dropdown on ChangeAnimationSpeed's parameter, so the offered choices are
        // exactly the entries of AnimationSpeedList.
        return MonoSingleton<ApplicationManager>.Instance.AnimationSpeedList;
    }

    private static System.Collections.IEnumerable GetPlayerList()
    {
        // Offers the local IDs of the current game's players, the same IDs that GetPlayerBoardData
        // is called with in the commands above.
        return MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayersLocalIDs();
    }

    private static System.Collections.IEnumerable GetResourceList()
    {
        // This provider and the two below each offer every declared value of their enum, in the
        // order Enum.GetValues returns them, sorted by underlying value.
        return (EResourceType[])Enum.GetValues(typeof(EResourceType));
    }

    private static System.Collections.IEnumerable GetGlobalParameters()
    {
        return (EGlobalParameter[])Enum.GetValues(typeof(EGlobalParameter));
    }

    private static System.Collections.IEnumerable GetTags()
    {
        return (ETagType[])Enum.GetValues(typeof(ETagType));
    }

    #endregion Debug Game
}
