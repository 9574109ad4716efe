/*
 * Shows a single corporation card on a HUD screen. Initialize instantiates the card prefab into
 * the container for the given corporation type, and closing by button or back press asks the HUD
 * screen manager to hide the screen.
 */
using LorvaTor;
using LorvaTor.ScreenModule;
using UnityEngine;

public class ViewCorporationCardScreen : BaseScreen
{
    [SerializeField]
    private CorporationCard m_CorporationCardPrefab;

    [SerializeField]
    private GameObject m_CorporationContainer;

    public void Initialize(ECorporationType aCorporationType)
    {
        // Instantiate new corporation card
        CorporationCard instantiatedCorporation = Instantiate(m_CorporationCardPrefab, m_CorporationContainer.transform);
        instantiatedCorporation.Initialize(aCorporationType);
    }

    public void CloseScreen()
    {
        OnBackButtonClick();
    }

    public override bool OnBackButtonClick()
    {
        GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(this);
        return true;
    }
}
