/*
 * At Awake, builds two browsable views of every card in the all-cards deck, then shows only the
 * small view. The small view holds up to eight cards per grid view object and the big view up to
 * two. ShowSmallCards and ShowBigCards switch between the two containers.
 */
using LorvaTor;
using UnityEngine;

public class TESTCardLoader : MonoBehaviour
{
    public GameObject SmallCardsContainer, BigCardsContainer;
    public GameObject PlayerCardPrefab_Small, GridViewPrefab_Small;
    public GameObject PlayerCardPrefab_Big, GridViewPrefab_Big;
    public Transform ScrollContainer_Small, ScrollContainer_Big;

    private void Awake()
    {
        CardDeck allCardsDeck = MonoSingleton<GameManager>.Instance.DeckMap.GetCardDeckById(ECardDeckId.AllCardsDeck);
        SetupSmallCards(allCardsDeck);
        SetupBigCards(allCardsDeck);
        // Both views are filled first, so switching later only toggles containers.
        BigCardsContainer.SetActive(false);
    }

    void SetupBigCards(CardDeck aCardDeck)
    {
        Debug.Log("====Setup Big Cards====");
        GameObject gridViewGO = null;
        for (int i = 0; i < aCardDeck.CardIds.Count; i++)
        {
            // A new grid view starts on every second card, and the next card reuses it. Example: 5
            // cards give grid views for cards 0-1, 2-3 and 4.
            if (i % 2 == 0)
            {
                gridViewGO = GameObject.Instantiate(GridViewPrefab_Big, ScrollContainer_Big);
            }

            GameObject cardGO = GameObject.Instantiate(PlayerCardPrefab_Big, gridViewGO.transform);
            BaseCardPreview card = cardGO.GetComponent<BaseCardPreview>();
            card.Initialize(-1, aCardDeck.CardIds[i], null, ECardState.ViewOnly);
        }
    }

    void SetupSmallCards(CardDeck aCardDeck)
    {
        Debug.Log("====Setup Small Cards====");
        GameObject gridViewGO = null;
        for (int i = 0; i < aCardDeck.CardIds.Count; i++)
        {
            // Same grouping by eight: 17 cards give three grid views holding 8, 8 and 1 cards.
            if (i % 8 == 0)
            {
                gridViewGO = GameObject.Instantiate(GridViewPrefab_Small, ScrollContainer_Small);
            }

            GameObject cardGO = GameObject.Instantiate(PlayerCardPrefab_Small, gridViewGO.transform);
            BaseCardPreview card = cardGO.GetComponent<BaseCardPreview>();
            card.Initialize(-1, aCardDeck.CardIds[i], null, ECardState.ViewOnly);
        }
    }

    public void ShowSmallCards()
    {
        SmallCardsContainer.SetActive(true);
        BigCardsContainer.SetActive(false);
    }

    public void ShowBigCards()
    {
        SmallCardsContainer.SetActive(false);
        BigCardsContainer.SetActive(true);
    }
}
