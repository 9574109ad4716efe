/*
 * Application subclass that copies network parameters from the assigned configuration asset into
 * NetworkParameters in Awake, before base.Awake() runs. m_Configuration must be assigned.
 */
using TorsaNix.Foundation;
using UnityEngine;

public class TM_CoreApplication : CoreApplication
{
    #region Inspector Members

    [SerializeField] protected NordadexConfiguration m_Configuration;

    #endregion

    #region Properties

    public NordadexConfiguration Configuration
    { get { return m_Configuration; } }

    #endregion

    #region Methods

    #region MonoBehaviour Methods

    protected override void Awake()
    {
        NetworkParameters = m_Configuration.NetworkParams;
        base.Awake();
    }

    #endregion

    #endregion
}
