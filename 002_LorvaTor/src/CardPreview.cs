/*
 * Drives one card preview. It fills in the effect, action and requirement widgets for the card
 * held by the base class, sets the select and deselect buttons and the opacity for each card
 * state, and opens the expanded card screen. While a tutorial step limits selection to listed card
 * ids, OnInitialize, HandleState, SetSelected and CloseViewCards follow that list instead of the
 * normal rules. HandleState and HandleDraftCardSelected both write the same CanvasGroup alpha, so
 * whichever runs later decides the opacity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CardPreview : BaseCardPreview
{
	[Header("Card Selection")]
	[SerializeField]
	protected Image				m_imgSelectionFrame			= null;

	[Header("Card Effects")]
	[SerializeField]
	protected CardEffectController		m_CardEffectController			= null;

	[SerializeField]
	private CanvasGroup					m_CardPreviewCanvasGroup		= null;

	[Header("Card Actions")]
	[SerializeField]
	protected CardActionController		m_CardActionController			= null;

	[Header("Card Effects")]
	[SerializeField]
	protected CardEffectController		m_CardImmediateEffectController	= null;

	[Header("Tutorial")]
	[SerializeField]
	protected GameObject				TutorialArrow					= null;

	[SerializeField]
	private GameObject					SelectCardCardArrow			    = null;

	[SerializeField]
	private GameObject					ExpandCardCardArrow			    = null;

	[Header("Bottom Component Control")]
	[SerializeField]
	private GameObject					m_CardEffectContainer			= null;

	[SerializeField]
	private GameObject					m_ParentCardContainer			= null;

	[SerializeField]
	private GameObject					m_CardActionEffectContainer		= null;

    [SerializeField]
    private GameObject					m_Ellipsis					    = null;

	/// <summary>
	/// Opacity used to dim a card, 0.35 by default; 1.0 means fully shown.
	/// </summary>
	[SerializeField]
	private float		m_AlphaValue									= 0.35f;

	protected int		m_TotalResourceObjects							= 0;

	/// <summary>
	/// Raised by ExpandCardToView after the expanded screen is initialized and the inspect sound
	/// has started.
	/// </summary>
	public Action		OnCardExpendClick								= null;

	/// <summary>
	/// A restricted tutorial step returns early, so CheckForOverflow never runs for cards shown
	/// during such a step.
	/// </summary>
	public override void OnInitialize()
	{
		m_imgSelectionFrame.enabled = false;
		m_TxtBtnSelect.text = LocalizationInterface.GetLocalizedText("Board/card_select");
		TutorialArrow.SetActive(false);

		if(TM_TutorialManager.Instance.IsTutorialActive())
		{
			TM_TutorialStep step = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;
			if(step.SpecificCardSelection && step.SelectableCardIds.Count > 0)
			{
				// Cards outside the step's list lose their select button and arrow, but the arrow
				// coroutine still starts for every card.
				bool isPurchasable = step.SelectableCardIds.Contains(CardId);
				m_BtnSelect.gameObject.SetActive(isPurchasable);
				TutorialArrow.SetActive(isPurchasable);
				StartCoroutine(ShowTutorialArrow());
				return;
			}
		}

		CheckForOverflow();
	}

	/// <summary>
	/// Waits until the end of the frame, then reads the phase. In Action, the select arrow shows
	/// when GetScreen yields a SellPatentPopupScreen and the expand arrow shows otherwise. In
	/// Research, the select arrow shows. Other phases show neither arrow.
	/// </summary>
	private IEnumerator ShowTutorialArrow()
	{
		yield return new WaitForEndOfFrame();
		EStateMachine currentPhase = GameManager.Instance.Game.GameFlow.CurrentPhase;
		if(currentPhase == EStateMachine.Action)
		{
			SellPatentPopupScreen sellPatentPopupScreen = ScreenManager.Instance.GetScreen(EScreen.SellPatentPopupScreen) as SellPatentPopupScreen;
			if(sellPatentPopupScreen != null)
			{
				SelectCardCardArrow.SetActive(true);
			}
			else
			{
				ExpandCardCardArrow.SetActive(true);
			}
		}
		else if(currentPhase == EStateMachine.Research)
		{
			SelectCardCardArrow.SetActive(true);
		}
	}

    protected override void UpdateCardVisual()
    {
        base.UpdateCardVisual();
        m_AsteriskIcon.color = GameManager.Instance.DataSet.ColorBank.GetCardColorDefinition(m_Card.Color).HighlightColor;
    }

    protected override void HandleState(ECardState aState)
    {
		// Red cards are shown face down when viewing an opponent, during a replay, or while an AI
		// agent is the current player. This path returns before the buttons or the opacity are
		// touched, so both keep their earlier values.
		if(aState == ECardState.ViewOpponent ||
			GameManager.Instance.Game.GameFlow.IsReplay ||
			GameManager.Instance.Game.GameInfo.CurrentPlayer.Agent is TM_AIAgent)
		{
			if(m_Card.Color == ECardColor.Red)
			{
				m_CardObject.SetActive(false);
				m_CardBackObject.SetActive(true);
				return;
			}
		}

		// Every state except ViewOnly offers the select button, unless a restricted tutorial step
		// narrows it to the listed ids.
		bool isPurchasable = !(aState == ECardState.ViewOnly);

	    if(TM_TutorialManager.Instance.IsTutorialActive())
		{
			TM_TutorialStep step = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;
			if(step.SpecificCardSelection && step.SelectableCardIds.Count > 0)
			{
				isPurchasable = step.SelectableCardIds.Contains(CardId);
				TutorialArrow.SetActive(isPurchasable);
				StartCoroutine(ShowTutorialArrow());
			}
		}

	    m_BtnSelect.gameObject.SetActive(isPurchasable);

	    // Dimming applies only to the PlayCard state, outside the TEST_Cards scene and the
	    // PlayerSetup phase. There the card is fully opaque only when HasRequirement and
	    // CanPlayAction both return true; if either is false, alpha drops to 0.35 with the default
	    // m_AlphaValue. Every other case resets alpha to 1.
	    if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "TEST_Cards" &&
	       GameManager.Instance.Game.GameFlow.CurrentPhase != EStateMachine.PlayerSetup &&
	       aState == ECardState.PlayCard)
	    {
		    CardPlayerAction action = GameManager.Instance.Game.GameData.GetPlayerBoardData(PlayerID).PlayerActionBank.GetCardPlayerAction(m_Card.CardId);
		    if(m_Card.HasRequirement() && action.CanPlayAction())
		    {
				m_CardPreviewCanvasGroup.alpha = 1.0f;
			}
		    else
		    {
				m_CardPreviewCanvasGroup.alpha = m_AlphaValue;
			}
	    }
	    else
	    {
		    m_CardPreviewCanvasGroup.alpha = 1.0f;
	    }
    }

	protected override void ConfigureEffects()
	{
		m_CardImmediateEffectController.ConfigureEffects(m_Card.ImmediateEffects);
	}

	protected override void ConfigurePassiveEffectsAndActions()
	{
		// This container is only ever switched on here, never off, and only for green cards that
		// have at least one passive effect or action.
		if((m_Card.PassiveEffects.Count > 0 || m_Card.Actions.Count > 0) && m_Card.Color == ECardColor.Green)
		{
			m_CardActionEffectContainer.SetActive(true);
		}

		if(m_Card.PassiveEffects.Count > 0)
		{
			m_CardEffectController.ConfigureEffects(m_Card.PassiveEffects);
		}

		m_CardActionController.ConfigureActions(m_Card.Actions);
	}

	private void CheckForOverflow()
	{
		Canvas.ForceUpdateCanvases();
		StartCoroutine(AdjustOverflow());
	}

	/// <summary>
	/// Waits five frames before reading sizes, so the layout passes after configuration have run.
	/// If the effect container is wider than its parent (for example 420 against 300), the ellipsis
	/// appears. The container is then anchored and pivoted at its left edge, so the first effects
	/// stay in view and the excess runs off to the right.
	/// </summary>
	private IEnumerator AdjustOverflow()
	{
		for(int i = 0; i < 5; i++)
		{
			yield return null;
		}

		RectTransform effectRect = m_CardEffectContainer.GetComponent<RectTransform>();
		RectTransform parentEffectRect = m_ParentCardContainer.GetComponent<RectTransform>();
		if(effectRect.sizeDelta.x > parentEffectRect.sizeDelta.x)
		{
			m_Ellipsis.SetActive(true);
			effectRect.anchorMin = new Vector2(0.0f, effectRect.anchorMin.y);
			effectRect.anchorMax = new Vector2(0.0f, effectRect.anchorMax.y);
			effectRect.pivot = new Vector2(0.0f, 0.0f);
		}

	}

	protected override void ConfigureRequirements()
	{
		if(m_Card.Requirements.Count > 0)
		{
			m_CardRequirementController.ConfigureRequirements(m_Card.Requirements);
			m_RequirementComponent.gameObject.SetActive(true);
		}
		else
		{
			m_RequirementComponent.gameObject.SetActive(false);
		}
	}

	public override void SetSelected(bool aSelected)
	{
		// ViewOnly cards always show the selection frame, as if they were selected.
		m_imgSelectionFrame.enabled = (aSelected || _CurrentState == ECardState.ViewOnly);

		if(TM_TutorialManager.Instance.IsTutorialActive())
		{
			TM_TutorialStep step = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;
			if(step.SpecificCardSelection && step.SelectableCardIds.Count > 0)
			{
				// During a restricted step a card counts if it is in either the selectable list or
				// the already-selected list, so a chosen card can still be deselected. Cards in
				// neither list show no button.
				bool isPurchasable = step.SelectableCardIds.Contains(CardId) || step.SelectedAvailableCardIds.Contains(CardId);
				m_BtnDeselect.gameObject.SetActive(aSelected && isPurchasable);
				m_BtnSelect.gameObject.SetActive(!aSelected && isPurchasable);
				return;
			}
		}

		// ViewOnly is handled like a selected card: only the deselect button is shown.
		if(aSelected == true || _CurrentState ==  ECardState.ViewOnly)
		{
			m_BtnSelect.gameObject.SetActive(false);
			m_BtnDeselect.gameObject.SetActive(true);
		}
		else
		{
			m_BtnSelect.gameObject.SetActive(true);
			m_BtnDeselect.gameObject.SetActive(false);
		}
	}

	public override void HandleDraftCardSelected(bool aIsSelected)
	{
		// This is the inverse of selection: a card picked in the draft is dimmed to m_AlphaValue,
		// and an unpicked card is shown at full opacity.
		m_CardPreviewCanvasGroup.alpha = (aIsSelected == true) ? m_AlphaValue : 1.0f;
	}

	public override void SetInteractable(bool aInteractable)
	{
		m_BtnSelect.interactable = aInteractable;
		m_BtnDeselect.interactable = aInteractable;
	}

	public override void OnSelectCard()
	{
		// The sound plays even when no selection listener is registered.
		AudioInterface.PlaySound("SFX_SELECT_CARD");
		if(m_OnCardSelected != null)
		{
			m_OnCardSelected(CardId);
		}
	}

	private void ExpandCardToView()
	{
		ExpandPlayerCardsScreen expandPlayerCardsScreen = GameManager.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.ExpandPlayerCardsScreen) as ExpandPlayerCardsScreen;
		expandPlayerCardsScreen.Initialize(PlayerID, CardId, m_CardList, _CurrentState, m_DraftSelectedCardList);
		AudioInterface.PlaySound("SFX_CARD_INSPECT");
		OnCardExpendClick?.Invoke();
	}

	/// <summary>
	/// During a restricted tutorial step, cards outside the list do nothing. Otherwise only the
	/// first shown screen among ViewPlayerCards, CardSelection and SellPatentPopup is hidden,
	/// checked in that order, before the expanded view opens.
	/// </summary>
	public void CloseViewCards()
	{
		if(TM_TutorialManager.Instance.IsTutorialActive())
		{
			TM_TutorialStep step = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;
			if(step.SpecificCardSelection && step.SelectableCardIds.Count > 0)
			{
				if(!step.SelectableCardIds.Contains(CardId))
				{
					return;
				}
			}
		}

		if(ScreenManager.Instance.IsScreenShown(EScreen.ViewPlayerCardsScreen))
		{
			ScreenManager.Instance.HideScreen(EScreen.ViewPlayerCardsScreen);
		}
		else if(ScreenManager.Instance.IsScreenShown(EScreen.CardSelectionScreen))
		{
			ScreenManager.Instance.HideScreen(EScreen.CardSelectionScreen);
		}
		else if(ScreenManager.Instance.IsScreenShown(EScreen.SellPatentPopupScreen))
		{
			ScreenManager.Instance.HideScreen(EScreen.SellPatentPopupScreen);
		}
		ExpandCardToView();
	}
}
