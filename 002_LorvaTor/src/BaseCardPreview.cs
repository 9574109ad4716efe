/*
 * Builds the on-screen preview of one card from its id. Initialize fetches the card data, then
 * fills colours, name, cost, tags and victory points, shows the asterisk, and hands effects,
 * passive effects and actions, and requirements to subclass hooks. The list-taking Initialize also
 * stores a card list, a selection callback and draft picks, then applies a state through
 * HandleState and calls OnInitialize last. During a tutorial step limited to specific card ids,
 * selection and the select button are restricted to those ids.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LorvaTor;
using System.Collections.Generic;
using System;
using System.Linq;
using LorvaTor.Localization;

public abstract class BaseCardPreview : MonoBehaviour
{
	/// <summary>
	/// Set by Initialize and used both for the data lookup and for the tutorial id checks.
	/// </summary>
	public int CardId { get; protected set; }
	/// <summary>
	/// A value of -1 makes UpdateCardVisual show the card's base cost instead of the cost evaluated
	/// for a player.
	/// </summary>
	public int PlayerID { get; protected set; }

	/// <summary>
	/// Null until Initialize has run.
	/// </summary>
	public TM_CardData CardData
	{
		get
		{
			return m_Card;
		}
	}

	[Header("Card UI")]
	[SerializeField] protected Image m_CardAsset;
	[SerializeField] protected TextMeshProUGUI m_TxtCardCost;
	[SerializeField] protected TextMeshProUGUI m_TxtCardName;
	[SerializeField] protected Image m_CardFrame;
	[SerializeField] protected Image m_ImgCardLines;
	[SerializeField] protected Image m_ImgNameContainer;

	[Header("Card Tags")]
	[SerializeField] protected GameObject m_CardTagPrefab;
	[SerializeField] protected Transform m_CardTagContainer;

	[Header("Requirements")]
	[SerializeField] protected GameObject m_RequirementComponent;
	[SerializeField] protected CardRequirementController m_CardRequirementController;
	
	[Header("Victory Points")]
	[SerializeField] protected GameObject m_VictoryPointComponent;
	[SerializeField] protected TextMeshProUGUI m_TxtVictoryPoints;

	[Header("Victory Points - Gain On Tag")]
	[SerializeField] protected GameObject m_GainOnTagComponent;
	[SerializeField] protected CardTagUI m_GainOnTagTagUI;

	[Header("Victory Points - On Tile Placed")]
	[SerializeField] protected GameObject m_OnTilePlacedComponent;
	[SerializeField] protected CardTileUI m_OnTilePlacedTileUI;
	[SerializeField] protected TextMeshProUGUI m_TxtOnTilePlacedAmount;

	[Header("Victory Points - Card Resources")]
	[SerializeField] protected GameObject m_CardResourceComponent;
	[SerializeField] protected CardResourceDataSet m_CardResourceDataSet;
	[SerializeField] protected Image m_ImgResource;
	[SerializeField] protected TextMeshProUGUI m_TxtCardResourceAmount;

	[Header("Victory Points - By Capital")]
	[SerializeField] protected GameObject m_ByCapitalComponent;

	[Header("Victory Points - By Commercial District")]
	[SerializeField] protected GameObject m_ByCommercialDistrictComponent;

	[Header("Victory Points - Must Have At Least X Resource")]
	[SerializeField] protected GameObject m_MustHaveAtLeastXResource;
	[SerializeField] protected Image m_ImgMustHaveResource;

	[Header("Card Selection")]
	[SerializeField] protected Button m_BtnSelect;
	[SerializeField] protected Button m_BtnDeselect;
	
	[SerializeField] protected Image m_ImgBtnSelect;
	[SerializeField] protected TextMeshProUGUI m_TxtBtnSelect;
	[SerializeField] protected TextMeshProUGUI m_TxtBtnDeselect;

	[Header("Asterisk")]
	[SerializeField] protected Image m_AsteriskIcon;
	
	[Header("Card and Card Back")]
	[SerializeField] protected GameObject m_CardObject;
	[SerializeField] protected GameObject m_CardBackObject;

	/// <summary>
	/// Written by UpdateCardVisual and read by ConfigureCardTags for the tag slot colour, so the
	/// visual update must run before the tags are built.
	/// </summary>
	protected Color32 m_CardColor;
	protected TM_CardData m_Card;
	protected Action<int> m_OnCardSelected;
	/// <summary>
	/// Holds the caller's list itself, not a copy, and stays null when only the two-argument
	/// Initialize was used.
	/// </summary>
	protected List<int> m_CardList;
	protected List<int> m_DraftSelectedCardList;
	
	protected ECardState _CurrentState;
	
	/// <summary>
	/// m_Card must be loaded before any Configure step, because each of them reads it.
	/// </summary>
	public void Initialize(int aPlayerID, int aCardId)
	{
		PlayerID = aPlayerID;
		CardId = aCardId;

		m_Card = GameManager.Instance.DataSet.CardDataSet.GetCardById(CardId);
		
		UpdateCardVisual();
		ConfigureCardTags();
		ConfigurePassiveEffectsAndActions();
		ConfigureEffects();
		ConfigureRequirements();
		ConfigureVictoryPoints();
		
		ShowAsterisk(m_Card.ContainRulesExceptions);
	}

	/// <summary>
	/// The list, callback and draft picks are stored before setup runs, so the abstract Configure
	/// methods called during setup can already read them. The state is applied only once the
	/// visuals exist, and OnInitialize runs last.
	/// </summary>
	public void Initialize(int aPlayerID, int aCardId, List<int> aCardList, ECardState aState, Action<int> aOnCardSelected = null, List<int> aDraftSelectedCardList = null)
	{
		m_CardList = aCardList;
		m_OnCardSelected = aOnCardSelected;

		m_DraftSelectedCardList = aDraftSelectedCardList;
		
		Initialize(aPlayerID, aCardId);
		
		_CurrentState = aState;
		HandleState(_CurrentState);
		OnInitialize();
	}
	
	/// <summary>
	/// Replaces the stored list's contents with the ids of the given previews, keeping their order.
	/// Because m_CardList is the caller's list, the caller sees the change. The list-taking
	/// Initialize must have run first, or m_CardList is null.
	/// </summary>
	public void SetCardList(List<CardPreview> aCardList)
	{
		m_CardList.Clear();
		
		for (int i = 0; i < aCardList.Count; i++)
		{
			m_CardList.Add(aCardList[i].CardId);
		}
	}

	public virtual void SetState(ECardState aState)
	{
		_CurrentState = aState;
		HandleState(_CurrentState);
	}
	
	/// <summary>
	/// In a restricted tutorial step, a card found in neither the selectable nor the
	/// already-selected id list is ignored without any feedback. An allowed pick disables the
	/// deselect button, so the player cannot undo it during that step.
	/// </summary>
	public void SelectCard()
	{
		if (TM_TutorialManager.Instance.IsTutorialActive())
		{
			TM_TutorialStep tutorialStep = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;

			if (tutorialStep.SpecificCardSelection && tutorialStep.SelectableCardIds.Count > 0)
			{
				// Card must be in SelectableCardIds or in SelectedAvailableCards

				if (!tutorialStep.SelectedAvailableCardIds.Contains(CardId) && !tutorialStep.SelectableCardIds.Contains(CardId))
				{
					return;
				}
				
				// Updating interactables
				m_BtnDeselect.interactable = false;
			}
		}
		
		OnSelectCard();
	}

	/// <summary>
	/// Outside a restricted tutorial step, the button simply follows aShow.
	/// </summary>
	public void ShowSelectButton(bool aShow)
	{
		if (TM_TutorialManager.Instance.IsTutorialActive())
		{
			TM_TutorialStep tutorialStep = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;

			if (tutorialStep.SpecificCardSelection && tutorialStep.SelectableCardIds.Count > 0)
			{
				// Button will only be shown for cards with an id found in the SelectableCardIds list.
				m_BtnSelect.gameObject.SetActive(aShow && tutorialStep.SelectableCardIds.Contains(CardId));
				return;
			}
		}
		
		m_BtnSelect.gameObject.SetActive(aShow);
	}

	public void SetDraftCardSelected(bool aIsSelected)
	{
		// The label reads the "Menus/Kept" text when the card is picked and the
		// "Board/card_select" text when it is not.
		m_TxtBtnSelect.text = aIsSelected ? LocalizationInterface.GetLocalizedText("Menus/Kept") : LocalizationInterface.GetLocalizedText("Board/card_select");
		HandleDraftCardSelected(aIsSelected);
	}

	public void ShowAsterisk(bool aShow)
	{
		m_AsteriskIcon.gameObject.SetActive(aShow);
	}
	
	/// <summary>
	/// Can only hide the button, never show it, because it ANDs the current active state with id
	/// membership. A hidden button stays hidden even for a selectable card.
	/// </summary>
	public virtual void UpdateTutorialSelectableState()
	{
		// Can only select cards when show button is active
		if (TM_TutorialManager.Instance.IsTutorialActive())
		{
			TM_TutorialStep tutorialStep = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;

			if (tutorialStep.SpecificCardSelection && tutorialStep.SelectableCardIds.Count > 0)
			{
				m_BtnSelect.gameObject.SetActive(m_BtnSelect.gameObject.activeSelf && tutorialStep.SelectableCardIds.Contains(CardId));
			}
		}
	}

	protected virtual void ConfigureCardTags()
	{
		for (int i = 0; i < m_Card.Tags.Count; i++)
		{
			GameObject cardTagGo = Instantiate(m_CardTagPrefab, m_CardTagContainer);
			CardTagUI cardTag = cardTagGo.GetComponent<CardTagUI>();

			cardTag.SetTag(m_Card.Tags[i]);
			cardTag.SetTagColor(m_Card.Tags[i]);
			cardTag.SetTagSlotColor(m_CardColor);
		}
	}
	
	protected virtual void UpdateCardVisual()
	{
		m_CardColor = GameManager.Instance.DataSet.ColorBank.GetCardColorDefinition(m_Card.Color).MainColor;

		m_CardFrame.color = m_CardColor;
		m_ImgCardLines.color = m_CardColor;
		m_ImgNameContainer.color = m_CardColor;
		
		m_TxtCardName.text = m_Card.GetLocalizedName();
		// When the preview belongs to a player, the shown cost comes from ActionCostEvaluator,
		// which is given the player and the card.
		m_TxtCardCost.text = PlayerID == -1 ? m_Card.Cost.ToString() : ActionCostEvaluator.GetCardCost(PlayerID, m_Card.CardId).ToString();

		m_CardAsset.sprite = m_Card.Image;
	}
	
	protected void ConfigureVictoryPoints()
	{
		// The whole victory point block starts hidden and is shown only when the card has a
		// victory point effect. The sub-components below are only ever switched on here, never
		// off.
		m_VictoryPointComponent.SetActive(false);

		if (m_Card.VictoryPointEffect != null)
		{
			m_VictoryPointComponent.SetActive(true);
			
			IncreaseVictoryPointEffect victoryPointEffect = m_Card.VictoryPointEffect;

			m_TxtVictoryPoints.text = victoryPointEffect.Value.ToString();

			switch (victoryPointEffect.VPEffect)
			{
				case ECardVPEffect.ByTag:
					m_GainOnTagComponent.SetActive(true);
					m_GainOnTagTagUI.SetTag(victoryPointEffect.TagType);
					break;
				case ECardVPEffect.ByTileType:
					m_OnTilePlacedComponent.SetActive(true);
					m_OnTilePlacedTileUI.SetTile(victoryPointEffect.TileType);

					// The count appears only above one. For example, TileAmount 3 shows "3", while
					// 1 hides the text.
					if (victoryPointEffect.TileAmount > 1)
					{
						m_TxtOnTilePlacedAmount.text = victoryPointEffect.TileAmount.ToString();
					}
					else
					{
						m_TxtOnTilePlacedAmount.gameObject.SetActive(false);
					}
					break;
				case ECardVPEffect.ByCardResource:
					m_CardResourceComponent.SetActive(true);
					// The icon comes from the card's HeldResource, not from the effect itself.
					m_ImgResource.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(m_Card.HeldResource);

					if (victoryPointEffect.CardResourceAmount > 1)
					{
						m_TxtCardResourceAmount.text = victoryPointEffect.CardResourceAmount.ToString();
					}
					else
					{
						m_TxtCardResourceAmount.gameObject.SetActive(false);
					}
					break;
				case ECardVPEffect.ByCapital:
					m_ByCapitalComponent.SetActive(true);
					break;
				case ECardVPEffect.ByCommercialDistrict:
					m_ByCommercialDistrictComponent.SetActive(true);
					break;
				case ECardVPEffect.MustHaveAtLeastXResourcesOnCard:
					m_MustHaveAtLeastXResource.SetActive(true);
					m_ImgMustHaveResource.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(m_Card.HeldResource);
					break;
			}
		}
	}

	public virtual void HideInteractives()
	{
		SetInteractable(false);
		
		m_BtnSelect.gameObject.SetActive(false);
		m_BtnDeselect.gameObject.SetActive(false);
		
		// Without the includeInactive argument, GetComponentsInChildren skips inactive children,
		// so tooltips on hidden objects stay enabled.
		TooltipTrigger[] tooltips = GetComponentsInChildren<TooltipTrigger>();

		foreach (TooltipTrigger tooltip in tooltips)
		{
			tooltip.enabled = false;
		}
	}
	
	/// <summary>
	/// Subclasses supply state handling, the effect and requirement layouts, selection visuals and
	/// interactability.
	/// </summary>
	public abstract void OnInitialize();
	protected abstract void HandleState(ECardState aState);
	protected abstract void ConfigureEffects();
	protected abstract void ConfigurePassiveEffectsAndActions();
	protected abstract void ConfigureRequirements();
	
	public abstract void SetSelected(bool aIsSelected);
	public abstract void HandleDraftCardSelected(bool aIsSelected);
	public abstract void OnSelectCard();
	public abstract void SetInteractable(bool aInteractable);
	
}
