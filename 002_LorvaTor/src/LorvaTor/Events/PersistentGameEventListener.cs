/*
 * Registers from Awake to OnDestroy instead of from enable to disable, so events still reach this
 * listener while it is disabled.
 */
using UnityEngine;

namespace LorvaTor.Events
{
    public class PersistentGameEventListener : GameEventListener
    {
        private void Awake()
        {
            Event.RegisterListener(this);
        }

        private void OnDestroy()
        {
            Event.UnregisterListener(this);
        }
        
        protected override void OnEnable(){}
        
        protected override void OnDisable(){}
    }
}
