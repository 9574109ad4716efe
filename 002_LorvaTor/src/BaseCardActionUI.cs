/*
 * Common base that lets each card-action prefab be configured through one call.
 */
using UnityEngine;

public abstract class BaseCardActionUI : MonoBehaviour
{
    public abstract void ConfigureCardActionUI(TM_CardAction aCardAction);
}
