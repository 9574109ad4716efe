using LorvaTor;
using LorvaTor.ScreenModule;
using UnityEngine;

/// <summary>Script designed to trigger the hide screen on player end turn</summary>
[RequireComponent(typeof(BaseScreen))]
public class HideScreenOnPlayerEndTurn : MonoBehaviour
{
    #region Fields
    [Tooltip("The screen to hide.")]
    [SerializeField]
    private BaseScreen m_Screen = null;
    [Tooltip("Flag to add the screen in history on hide or not.")]
    [SerializeField]
    private bool m_DoAddToHistory = false;
    #endregion Fields

    #region Monobehaviour Methods
    /// <summary>OnEnable is called when the object becomes enabled and active.</summary>
    private void OnEnable()
    {
        // Falls back to the BaseScreen on this object when none is set in the inspector.
        if (null == this.m_Screen)
        {
            this.m_Screen = this.GetComponent<BaseScreen>();
        }
        // The handler is tied to enable and disable, so an inactive screen never hides itself.
        this.AttachListeners();
    }

    /// <summary>This function is called when the behaviour becomes disabled or inactive.</summary>
    private void OnDisable()
    {
        this.DetachListeners();
    }

    #endregion Monobehaviour Methods
    #region Methods
    /// <summary>Attach all handler to the listeners</summary>
    private void AttachListeners()
    {
        TM_Player.EndTurn += this.OnPlayerEndTurn;
    }

    /// <summary>Detach all handler from the listeners</summary>
    private void DetachListeners()
    {
        // Detaching in OnDisable keeps the static event from holding a destroyed component.
        TM_Player.EndTurn -= this.OnPlayerEndTurn;
    }

    /// <summary>Event called when hook the OnEndTurn event</summary>
    /// <param name="aSender">The object that trigger the event</param>
    /// <param name="aArgs">The turn number</param>
    public void OnPlayerEndTurn(object aSender, EndTurnArgs aArgs)
    {
        GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(this.m_Screen, this.m_DoAddToHistory);
    }
    #endregion Methods
}
