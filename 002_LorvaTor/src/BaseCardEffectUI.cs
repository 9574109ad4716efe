/*
 * Base class whose override receives a card effect and fills the widget from it.
 */
using UnityEngine;

public abstract class BaseCardEffectUI : MonoBehaviour
{
    public abstract void ConfigureCardEffectUI(TM_CardEffect aCardEffect);
}
