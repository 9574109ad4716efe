/*
 * Base component that renders one victory-point effect on a card.
 */
using UnityEngine;

public abstract class BaseVictoryPointEffectUI : MonoBehaviour
{

    #region Public Methods

    public abstract void ConfigureVPEffectUI(IncreaseVictoryPointEffect aCardVPEffect);
    #endregion
}
