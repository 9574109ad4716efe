/*
 * On Start, fires the inspector event only when the game's reloading state equals
 * m_ActivateWhenReloading: true fires it during reloads, and false fires it during normal play.
 */
using LorvaTor;
using UnityEngine;
using UnityEngine.Events;

public class UnityEventOnReloading : MonoBehaviour
{
    [SerializeField]
    private UnityEvent m_Trigger;
    [SerializeField]
    private bool m_ActivateWhenReloading = true;
    
    private void Start()
    {
        if (m_ActivateWhenReloading == MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReloadingGame)
        {
            m_Trigger.Invoke();
        }
    }
}
