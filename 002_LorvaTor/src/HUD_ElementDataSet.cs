/*
 * A ScriptableObject asset that holds references to the HUD element prefabs, from global
 * parameters and player tabs to the check-game-state toggle and player log. Its fields are set in
 * the editor and exposed through read-only properties.
 */
using UnityEngine;



/// <summary>
/// Adds an entry to the Unity asset creation menu so instances can be created as project assets.
/// </summary>
[CreateAssetMenu(fileName = "HUD_ElementDataSet", menuName = "Highrise/Create HUD_ElementDataSet", order = 1)]
public class HUD_ElementDataSet : ScriptableObject
{
    [SerializeField]
    [Header("Global Parameters")]
    private HUD_GlobalParameters m_GlobalParametersPrefab;

    [SerializeField]
    [Header("Top Action Buttons")]
    private HUD_TopActionButtons m_TopActionButtonsPrefab;

    [SerializeField]
    [Header("Player Tabs")]
    private HUD_PlayerTabs m_PlayerTabsPrefab;

    [SerializeField]
    private HUD_PlayerTab m_PlayerTabPrefab;

    [SerializeField]
    [Header("Player Tray")]
    private HUD_PlayerTray m_PlayerTrayPrefab;

    [SerializeField]
    [Header("Check Game State Button")]
    private HUD_CheckGameStateToggle m_CheckGameStateTogglePrefab;

    [SerializeField]
    [Header("Player Log")]
    private HUD_PlayerLogDescription m_PlayerLogDesriptionPrefab;

    /// <summary>
    /// Getters only, so runtime code can read the prefabs but cannot swap them.
    /// </summary>
    public HUD_GlobalParameters GlobalParametersPrefab { get { return m_GlobalParametersPrefab; } }

    public HUD_TopActionButtons TopActionButtonsPrefab { get { return m_TopActionButtonsPrefab; } }

    public HUD_PlayerTabs PlayerTabsPrefab { get { return m_PlayerTabsPrefab; } }

    public HUD_PlayerTab PlayerTabPrefab { get { return m_PlayerTabPrefab; } }

    public HUD_PlayerTray PlayerTrayPrefab { get { return m_PlayerTrayPrefab; } }

    public HUD_CheckGameStateToggle CheckGameStateTogglePrefab { get { return m_CheckGameStateTogglePrefab; } }

    public HUD_PlayerLogDescription PlayerLogDescriptionPrefab { get { return m_PlayerLogDesriptionPrefab; } }
}
