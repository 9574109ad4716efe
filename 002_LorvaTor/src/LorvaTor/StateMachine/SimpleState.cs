/*
 * A state whose Begin, Update and End do nothing, usable wherever a placeholder state is needed.
 */
using System;

namespace LorvaTor.StateMachine
{
    [Serializable]
    public class SimpleState : USerializableState
    {
        public override void Begin(IServiceProvider aServiceProvider)
        {
        }

        public override void Update()
        {
        }

        public override void End()
        {
        }
    }
}
