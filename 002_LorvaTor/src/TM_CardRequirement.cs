/*
 * Base asset for card requirements. It holds the shared threshold and comparison flags that each
 * subclass reads in its own IsValid and CanFulfillRequirement.
 */
using UnityEngine;

public abstract class TM_CardRequirement : ScriptableObject
{
    public ECardRequirement RequirementType;
    public bool IsSoftRequirement;

    public int  Value;
    public bool MustBeHigher;
    public bool CanBeEqual;

    public abstract bool IsValid();
    public abstract bool CanFulfillRequirement();
}
