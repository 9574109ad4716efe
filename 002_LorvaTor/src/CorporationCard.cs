/*
 * Builds one corporation card from the data-set entry for a corporation type: localized texts and
 * logo, one tag icon per tag, and effect and action widgets, after which the card is centered in
 * its parent. The select button passes the stored type to the callback given to Initialize;
 * without a callback the button is hidden. Selection visuals are reset only in
 * DeselectCorporation. CorporationDeck holds a deck id and corporation value but fetches data from
 * the global data set.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.Localization;

using UnityEngine;
using UnityEngine.UI;

using TMPro;
using Debug                                                                                  = UnityEngine.Debug;

public class CorporationCard : MonoBehaviour
{
	[Header("Functionality")]
	[SerializeField]
	private Button				m_BtnSelect											= null;

	[SerializeField]
	private TextMeshProUGUI		m_TxtSelect											= null;

	[SerializeField]
	private Outline				m_Outline											= null;

	[SerializeField]
	private Image				m_ImgBGSelected										= null;

	[SerializeField]
	private Image				m_CorporateEffectBG									= null;

	[Header("Corporation UI")]
	[SerializeField]
	private TextMeshProUGUI		m_TxtCorporationName								= null;

	[SerializeField]
	private TextMeshProUGUI		m_TxtFlavor											= null;

	[SerializeField]
	private TextMeshProUGUI		m_TxtStartingMoney									= null;

	[SerializeField]
	private TextMeshProUGUI		m_TxtEffectOrActionDescription						= null;

	[SerializeField]
	private Image				m_CorporateLogo										= null;

	[Header("Tags")]
	[SerializeField]
	private GameObject			m_CardTagPrefab										= null;

	[SerializeField]
	private Transform			m_TagComponent										= null;

	[Header("Effects/Actions")]
	[SerializeField]
	private CardEffectController	m_StartingEffectController						= null;

	[SerializeField]
	private CardActionController	m_ForcedActionController						= null;

	[SerializeField]
	private CardEffectController	m_EffectController								= null;

	[SerializeField]
	private CardActionController	m_ActionController								= null;

	[Header("Tutorial")]
	[SerializeField]
	private GameObject TutorialArrows = null;

	/// <summary>
	/// Null when Initialize received no callback; SelectCorporation then does nothing.
	/// </summary>
	private Action<ECorporationType>			m_OnCardSelected;
	private ECorporationType					m_CorporationType;


	public ECorporationType		CorporationType
	{
		get { return m_CorporationType; }
	}

	/// <summary>
	/// Initialize should run once per card: tags are instantiated under m_TagComponent without
	/// clearing earlier ones, so a second call adds a second set.
	/// </summary>
	public void Initialize(ECorporationType aCorporationType, Action<ECorporationType> aOnCardSelectedAction = null)
	{
		TM_CorporationDataInfo corporation = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(aCorporationType);
		m_CorporationType = aCorporationType;
		m_OnCardSelected = aOnCardSelectedAction;

		ConfigureVisual(corporation);
		ConfigureTags(corporation);
		ConfigureActionsAndEffects(corporation);

		if(m_OnCardSelected == null)
		{
			m_BtnSelect.gameObject.SetActive(false);
		}

		// The arrows appear one frame later through ShowTutorialArrow, and only for the Beginner
		// corporation while a tutorial is running.
		if (TM_TutorialManager.Instance.IsTutorialActive() && aCorporationType == ECorporationType.Beginner)
		{
			StartCoroutine(ShowTutorialArrow());
		}

		// The Beginner corporation hides its effect background.
		if (aCorporationType == ECorporationType.Beginner)
			m_CorporateEffectBG.gameObject.SetActive(false);
		

		// Setting anchors and pivot to the middle with a zero offset places the card at the exact
		// center of its parent, whatever the prefab's layout.
		RectTransform rect								= GetComponent<RectTransform>();
		rect.anchorMin									= Vector2.one * 0.5f;
		rect.anchorMax									= Vector2.one * 0.5f;
		rect.pivot										= Vector2.one * 0.5f;
		rect.anchoredPosition							= Vector2.zero;
	}

	private IEnumerator ShowTutorialArrow()
	{
		yield return new WaitForEndOfFrame();
		TutorialArrows.SetActive(true);
	}

	private void ConfigureVisual(TM_CorporationDataInfo aCorporationDataInfo)
	{
		m_TxtCorporationName.text							= LocalizationInterface.GetLocalizedText(aCorporationDataInfo.CorporationNameLocalizationId);
		m_TxtFlavor.text									= LocalizationInterface.GetLocalizedText(aCorporationDataInfo.CorporationFlavorTextLocalizationID);
		m_TxtStartingMoney.text								= LocalizationInterface.GetLocalizedText(aCorporationDataInfo.CorporationStartingMoneyLocalizationID);
		m_TxtEffectOrActionDescription.text					= LocalizationInterface.GetLocalizedText(aCorporationDataInfo.CorporationEffectOrActionLocalizationID);
		m_CorporateLogo.sprite								= aCorporationDataInfo.CorporationCardLogo;
	}

	private void ConfigureTags(TM_CorporationDataInfo aCorporationInfo)
	{
		// With no tags the container is hidden and no prefab is created.
		if(aCorporationInfo.Tags.Count == 0)
		{
			m_TagComponent.gameObject.SetActive(false);
			return;
		}

		for(int i = 0; i < aCorporationInfo.Tags.Count; i++)
		{
			// Each tag gets its own prefab instance, and both its sprite and its color are looked
			// up by the same tag.
			GameObject cardTagGO								= Instantiate(m_CardTagPrefab, m_TagComponent);
			CardTagUI cardTagUI									= cardTagGO.GetComponent<CardTagUI>();
			cardTagUI.SetTag(aCorporationInfo.Tags[i]);
			cardTagUI.SetTagColor(aCorporationInfo.Tags[i]);
		}
	}

	private void ConfigureActionsAndEffects(TM_CorporationDataInfo aCorporationInfo)
	{
		// Starting effects are always configured; the forced action is wrapped in a one-element
		// list only when one exists.
		m_StartingEffectController.ConfigureEffects(aCorporationInfo.StartingEffects);

		if(aCorporationInfo.ForcedAction != null)
		{
			m_ForcedActionController.ConfigureActions(new List<TM_CardAction> { aCorporationInfo.ForcedAction });
		}

		if(aCorporationInfo.Effects.Count > 0)
		{
			// Thorgate shows only the first ReduceCost effect whose discount applies to card
			// price. The loop stops there, so later matches are dropped, and if nothing matches
			// the controller gets an empty list.
			if(aCorporationInfo.CorporationType == ECorporationType.Thorgate)
			{
				List<TM_CardEffect> effects = new List<TM_CardEffect>();

				for(int i = 0; i < aCorporationInfo.Effects.Count; i++)
				{
					if(aCorporationInfo.Effects[i].EffectType == ECardEffect.ReduceCost)
					{
						ReduceCostEffect reduceCostEffect = aCorporationInfo.Effects[i] as ReduceCostEffect;
						if(reduceCostEffect.DiscountType == EDiscountType.CardPrice)
						{
							effects.Add(aCorporationInfo.Effects[i]);
							break;
						}
					}
				}

				m_EffectController.ConfigureEffects(effects);
			}
			else if(aCorporationInfo.CorporationType == ECorporationType.TharsusRepublic)
			{
				// TharsusRepublic shows only its first two effects, so its data must hold at least
				// two.
				List<TM_CardEffect> effects = new List<TM_CardEffect>();
				for(int i = 0; i < 2; i++)
				{
					effects.Add(aCorporationInfo.Effects[i]);
				}

				m_EffectController.ConfigureEffects(effects);
			}
			else
			{
				m_EffectController.ConfigureEffects(aCorporationInfo.Effects);
			}
		}

		if(aCorporationInfo.Actions.Count > 0)
		{
			m_ActionController.ConfigureActions(aCorporationInfo.Actions);
		}

		// Rebuilds the layout immediately, so the card's size reflects the new widgets within this
		// frame.
		LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
	}

	/// <summary>
	/// Undoes the selection visuals, re-enables the button and restores the Select label, then
	/// plays the confirm sound.
	/// </summary>
	public void DeselectCorporation()
	{
		m_Outline.enabled = false;
		m_ImgBGSelected.enabled = false;
		m_BtnSelect.interactable = true;
		m_TxtSelect.text = LocalizationInterface.GetLocalizedText("Menus/Select");
		AudioInterface.PlaySound("SFX_MENU_CONFIRM");
	}

	public void SelectCorporation()
	{
		if(m_OnCardSelected != null)
		{
			m_OnCardSelected(m_CorporationType);
		}
	}

	/// <summary>
	/// Selecting only calls the callback and changes no visuals here, while deselecting resets them
	/// directly.
	/// </summary>
	public void SetSelectionState(bool aIsSelected)
	{
		if(aIsSelected)
		{
			SelectCorporation();
		}
		else
		{
			DeselectCorporation();
		}
	}

	public void SetInteractable(bool aInteractable)
	{
		m_BtnSelect.interactable = aInteractable;
	}

	public void ShowSelectionButton(bool aShow)
	{
		m_BtnSelect.gameObject.SetActive(aShow);
	}
}

/// <summary>
/// GetCorporationDataByType uses neither DeckId nor Corporations; it reads the global corporation
/// data set, so every deck returns the same entry for a given type.
/// </summary>
[Serializable]
public class CorporationDeck : ScriptableObject
{
	public ECorporationDeckId		DeckId;
	public ECorporationType			Corporations;

	public TM_CorporationDataInfo GetCorporationDataByType(ECorporationType aCorporationType)
	{
		return GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(aCorporationType);
	}
}
