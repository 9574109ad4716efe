/*
 * ScriptableObject asset for network settings; NetworkParams builds a fresh value from
 * NetworkParameters.FromSettings() on each read.
 */
using RentaBex.Common.Plugin.Domain.Data;
using UnityEngine;

public class NordadexConfiguration : ScriptableObject
{
    [SerializeField] private NetworkParameters m_PCParams;

    [SerializeField] private NetworkParameters m_IOSParams;

    [SerializeField] private NetworkParameters m_AndroidParams;

    public NetworkParameters NetworkParams
    {
        get { return NetworkParameters.FromSettings(); }
    }
}
