/*
 * Links a scene component to a GameEvent asset: the component stays registered while it is
 * enabled, and each Raise overload is forwarded to the matching UnityEvent with the sender and
 * argument passed along.
 */
using UnityEngine;
using UnityEngine.Events;

namespace LorvaTor.Events
{
    public class GameEventListener : MonoBehaviour
    {
        [Tooltip("Event to register with.")]
        public GameEvent Event;

        [HideInInspector]
        [Tooltip("Response to invoke when Event is raised.")]
        public UnityEvent Response;
        [HideInInspector]
        [Tooltip("Response to invoke when Event is raised.")]
        public UnitySenderEvent ResponseSender;
        [HideInInspector]
        [Tooltip("Response to invoke when Event is raised.")]
        public UnitySenderArgsEvent ResponseSenderArgs;

        /// <summary>
        /// Event must be assigned before the component is enabled, because registration uses it
        /// without a null check.
        /// </summary>
        protected virtual void OnEnable()
        {
            Event.RegisterListener(this);
        }

        protected virtual void OnDisable()
        {
            Event.UnregisterListener(this);
        }

        public void OnEventRaised()
        {
            Response.Invoke();
        }

        public void OnEventRaised(Object aSender)
        {
            ResponseSender.Invoke(aSender);
        }

        public void OnEventRaised(Object aSender, Object aArgs)
        {
            ResponseSenderArgs.Invoke(aSender, aArgs);
        }
    }
}
