/*
 * Base class for widgets that display the requirement change carried by a ChangeRequirementEffect.
 */
using UnityEngine;

public abstract class BaseEffectReqUI : MonoBehaviour
{
    public abstract void ConfigureEffectRequirementUI(ChangeRequirementEffect aChangeRequirementEffect);
}
