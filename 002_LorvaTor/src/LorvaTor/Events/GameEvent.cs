/*
 * Keeps a list of listener components and calls each of them when the asset is raised. A raise can
 * carry no argument, a sender, or a sender plus an argument object. Listeners add and remove
 * themselves through RegisterListener and UnregisterListener, so the list shared by all raisers
 * holds only listeners that are currently registered.
 */
using System.Collections.Generic;
using LorvaTor.Events;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LorvaTor.Events
{
    [CreateAssetMenu]
    public class GameEvent : ScriptableObject
    {
        public EEventType SendableEventType;
        
        private readonly List<GameEventListener> eventListeners = new List<GameEventListener>();

        public void Raise()
        {
            // Walking from the last index down lets a listener unregister itself inside its
            // callback without making the loop skip the next listener.
            for (int i = eventListeners.Count - 1; i >= 0; i--)
            {
                eventListeners[i].OnEventRaised();
            }
        }

        public void Raise(Object aSender)
        {
            for (int i = eventListeners.Count - 1; i >= 0; i--)
            {
                eventListeners[i].OnEventRaised(aSender);
            }
        }

        public void Raise(Object aSender, Object aArgs)
        {
            for (int i = eventListeners.Count - 1; i >= 0; i--)
            {
                eventListeners[i].OnEventRaised(aSender, aArgs);
            }
        }

        public void RegisterListener(GameEventListener listener)
        {
            // The Contains check keeps each listener in the list at most once, so a repeated
            // registration does not make it respond twice to one raise.
            if (!eventListeners.Contains(listener))
            {
                eventListeners.Add(listener);
            }
        }

        public void UnregisterListener(GameEventListener listener)
        {
            if (eventListeners.Contains(listener))
            {
                eventListeners.Remove(listener);
            }
        }
    }
}
