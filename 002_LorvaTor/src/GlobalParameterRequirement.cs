/*
 * Checks a card's global-parameter condition for the current local player. It reads the
 * temperature, oxygen or ocean value and loosens it by the player's permanent requirement modifier
 * plus the temporary global parameter discount. It then compares the result to Value, as a minimum
 * when MustBeHigher is set and as a maximum otherwise. CanFulfillRequirement repeats the same
 * lookup but only judges maximum requirements.
 */
using System;
using LorvaTor;

[Serializable]
public class GlobalParameterRequirement : TM_CardRequirement
{
    public EGlobalParameter GlobalParameter;

    /// <summary>
    /// Used only for temperature: both adjustments are doubled before the comparison, so a modifier
    /// of 2 shifts temperature by 4.
    /// </summary>
    private const int TEMPERATURE_STEP_MULTIPLIER = 2;

    public override bool IsValid()
    {
        TM_GlobalParameterData globalParameterData = null;
        int localPlayerId = MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId;
        TM_PassiveValues passiveValues = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(localPlayerId).PassiveValues;
        int globalRequirementsModifier = passiveValues.GlobalRequirementsModifier;
        int globalParameterDiscount = passiveValues.TemporaryGlobalParameterDiscount;
        switch (GlobalParameter) {
            case EGlobalParameter.TemperatureLevel:
                globalParameterData = MonoSingleton<GameManager>.Instance.Game.GameData.TemperatureLevel;
                globalRequirementsModifier *= TEMPERATURE_STEP_MULTIPLIER;
                globalParameterDiscount *= TEMPERATURE_STEP_MULTIPLIER;
                break;
            case EGlobalParameter.OxygenLevel:
                globalParameterData = MonoSingleton<GameManager>.Instance.Game.GameData.OxygenLevel;
                break;
            case EGlobalParameter.OceanLevel:
                globalParameterData = MonoSingleton<GameManager>.Instance.Game.GameData.OceanLevel;
                break;
        }
        
        // Minimum case: the value plus both adjustments must reach Value; temperature -14 with
        // modifier 2 (doubled to 4) gives -10, which meets a Value of -10. Maximum case: the value
        // minus both adjustments must not exceed Value; oxygen 7 with modifier 2 gives 5, which
        // meets a Value of 5.
        if ((MustBeHigher && globalParameterData.Value + globalRequirementsModifier + globalParameterDiscount < Value) || (!MustBeHigher && globalParameterData.Value - globalRequirementsModifier - globalParameterDiscount > Value)) {
            return false;
        }

        return true;
    }

    public override bool CanFulfillRequirement()
    {
        // Minimum requirements are always reported as reachable; only a maximum is tested below.
        if (MustBeHigher) {
            return true;
        }

        TM_GlobalParameterData globalParameterData = null;
        int localPlayerId = MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId;
        TM_PassiveValues passiveValues = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(localPlayerId).PassiveValues;
        int globalRequirementsModifier = passiveValues.GlobalRequirementsModifier;
        int globalParameterDiscount = passiveValues.TemporaryGlobalParameterDiscount;
        switch (GlobalParameter) {
            case EGlobalParameter.TemperatureLevel:
                globalParameterData = MonoSingleton<GameManager>.Instance.Game.GameData.TemperatureLevel;
                globalRequirementsModifier *= TEMPERATURE_STEP_MULTIPLIER;
                globalParameterDiscount *= TEMPERATURE_STEP_MULTIPLIER;
                break;
            case EGlobalParameter.OxygenLevel:
                globalParameterData = MonoSingleton<GameManager>.Instance.Game.GameData.OxygenLevel;
                break;
            case EGlobalParameter.OceanLevel:
                globalParameterData = MonoSingleton<GameManager>.Instance.Game.GameData.OceanLevel;
                break;
        }

        // Same test as the maximum branch of IsValid, with the same adjustments and the same
        // temperature doubling.
        return globalParameterData.Value - globalRequirementsModifier - globalParameterDiscount <= Value;
    }
}
