/*
 * Displays a count in a HUD tab. Each Init overload writes a quantity to QuantityText, one reading
 * it from a player resource record and the other taking a tag count directly.
 */
using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class HUD_TabRessource : MonoBehaviour
{
    //============================================================================================
    // FIELDS
    //============================================================================================
    [SerializeField]
    private Image       RessourceIcon;
    [SerializeField]
    private TextMeshProUGUI QuantityText;

    //============================================================================================
    // INTERFACE
    //============================================================================================
    public void Init(TM_PlayerResourceData ressourceData)
    {
        // The value is written as-is, with no clamping or padding.
        QuantityText.text = ressourceData.Quantity.ToString();
    }


    public void Init(ETagType tagType, int tagQuantity)
    {
        QuantityText.text = tagQuantity.ToString();
    }
}
