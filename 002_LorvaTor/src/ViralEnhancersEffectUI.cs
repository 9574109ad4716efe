/// <summary>
/// Effect UI whose configure step does nothing, leaving the prefab unchanged.
/// </summary>
public class ViralEnhancersEffectUI : BaseCardEffectUI
{
    #region Public Methods

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
    }

    #endregion
}
