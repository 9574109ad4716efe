/*
 * Rebuilds a row of small resource elements for one player. SetResources destroys the previous
 * instances first. Then, for each requested resource type in list order, it instantiates the
 * element prefab under the container and fills it with that player's current quantity from the
 * player board's resource bank.
 */
using System.Collections.Generic;
using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HUD_PlayerTabResourceController : MonoBehaviour
{
    #region SERIALIZED FIELDS

    [SerializeField] private HUD_PlayerTabResourceElement m_PlayerTabResourcePrefab;
    [SerializeField] private Transform m_Container;

    #endregion

    #region PRIVATE FIELDS

    private List<HUD_PlayerTabResourceElement> m_PlayerTabResources = new List<HUD_PlayerTabResourceElement>();

    #endregion

    #region PUBLIC METHODS

    public void SetResources(List<EResourceType> aResources, int aPlayerID)
    {
        this.ClearResources();

        TM_PlayerBoardData playerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);
        for (int i = 0; i < aResources.Count; i++)
        {
            TM_PlayerResourceData playerResourceData = playerBoardData.ResourceBank[aResources[i]];
            HUD_PlayerTabResourceElement playerTabResourcePrefabInstance = Instantiate(this.m_PlayerTabResourcePrefab, this.m_Container);

            playerTabResourcePrefabInstance.Initialize(aResources[i], playerResourceData.Quantity);

            this.m_PlayerTabResources.Add(playerTabResourcePrefabInstance);
        }
    }

    #endregion

    #region PRIVATE METHODS

    private void ClearResources()
    {
        for (int i = 0; i < this.m_PlayerTabResources.Count; i++)
        {
            // Skips entries whose GameObject was already destroyed elsewhere, which Unity's
            // overloaded equality reports as null.
            if (this.m_PlayerTabResources[i] != null)
            {
                Destroy(this.m_PlayerTabResources[i].gameObject);
            }
        }

        this.m_PlayerTabResources.Clear();
    }

    #endregion
}
