/*
 * A composite state that forwards Begin, Update and End to each of its child states in list order,
 * so that several states run together as one.
 */
using System;
using System.Collections.Generic;
using LorvaTor.StateMachine;

[Serializable]
public class UnionState : USerializableState
{
    /// <summary>
    /// Must be non-null when the state is used; the children are called in list order for every
    /// call, ending included.
    /// </summary>
    public List<USerializableState> States;

    public override void Begin(IServiceProvider aServiceProvider)
    {
        for (int i = 0; i < States.Count; i++)
        {
            var state = States[i];
            state.Begin(aServiceProvider);
        }
    }

    public override void Update()
    {
        for (int i = 0; i < States.Count; i++)
        {
            var state = States[i];
            state.Update();
        }
    }

    public override void End()
    {
        for (int i = 0; i < States.Count; i++)
        {
            var state = States[i];
            state.End();
        }
    }
}
