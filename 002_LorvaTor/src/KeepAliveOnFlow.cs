using System.Collections.Generic;
using LorvaTor;
using UnityEngine;

/// <summary>
/// This script ensure the game object it is attach to and its direct children will be destroyed at scene loading if they are not in the approved flux.
/// </summary>
public class KeepAliveOnFlow : MonoBehaviour
{
    [SerializeField, Tooltip("Game flows in which this object is allowed to stay alive.")] private List<EStateMachine> m_AllowedFlows;

    private void Awake()
    {
        // Read at wake, which happens when the scene loads.
        EStateMachine currentFlow = MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentStateMachineID;
        if(m_AllowedFlows.Contains(currentFlow))
        {
            // When allowed, only this component is removed and the object stays.
            Destroy(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
