/*
 * Shows the sprite for a global parameter from the resource data set. If none is found, the image
 * keeps its current sprite.
 */
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;

public class CardGlobalParamUI : MonoBehaviour
{
    [SerializeField]
    private CardResourceDataSet m_CardResourceDataSet;

    [SerializeField]
    private Image m_ImgGlobalParam;

    public void SetGlobalParamImage(EGlobalParameter aGlobalParameter)
    {
        var sprite = m_CardResourceDataSet.GetGlobalParamSpriteByGlobalParamType(aGlobalParameter);
        if (sprite != null)
        {
            m_ImgGlobalParam.sprite = sprite;
        }
    }

}
