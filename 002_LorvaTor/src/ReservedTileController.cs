/*
 * Shows a player's corporation on a reserved tile by fetching that corporation's PlayerTrayIcon
 * from its data set and assigning it to the sprite renderer.
 */
using UnityEngine;

public class ReservedTileController : MonoBehaviour
{
    #region Public Methods

    public void SetCorporationSprite(ECorporationType aCorporationType)
    {
        m_CorporationSprite.sprite = m_CorporationDataSet.GetDataInfoByCorporationType(aCorporationType).PlayerTrayIcon;
    }

    #endregion

    #region Private Attributes

    [SerializeField]
    private SpriteRenderer m_CorporationSprite;
    [SerializeField]
    private TM_CorporationDataSet m_CorporationDataSet;

    #endregion
}
