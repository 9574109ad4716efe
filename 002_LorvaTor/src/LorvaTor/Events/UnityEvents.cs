/*
 * Serializable UnityEvent subclasses, so that sender and sender-plus-argument responses can be
 * assigned in the inspector.
 */
using UnityEngine.Events;
using UnityEngine;

namespace LorvaTor.Events
{
    [System.Serializable]
    public class UnitySenderEvent : UnityEvent<Object>
    {
    }

    [System.Serializable]
    public class UnitySenderArgsEvent : UnityEvent<Object, Object>
    {
    }
}
