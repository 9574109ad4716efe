/*
 * Drives one resource slot of a player's HUD tab. It keeps the shown stock and production numbers
 * and builds DOTween sequences that play particles, animator triggers and sounds, write the new
 * number partway through, then restore the slot. The Get...Sequence methods return their sequences
 * so callers can chain, join or append to them. The Show/Hide pairs expand or contract the slot's
 * height and switch the bracket color, and the animated Hide methods only run when their Show
 * state is still visible. Timings come from the game's HUD animation data set; while a saved game
 * reloads, the quantity-change and ticker sequences drop their delays, and the quantity change
 * also skips its feedback.
 */
using System;
using DG.Tweening;
using LorvaTor;
using LorvaTor.Audio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HUD_PlayerTabResource : MonoBehaviour
{
	#region SERIALIZED FIELDS

	[Header("Animation")]
	[SerializeField] private Animator GainGlowAnimator;
	[SerializeField] private Animator LossGlowAnimator;
	[SerializeField] private Animator MissingRequirementGlowAnimator;
	[SerializeField] private Animator m_InventoryAnimator;
	[SerializeField] private Animator m_ProductionAnimator;
	/// <summary>
	/// Trigger names set on the inventory or production animator: the gain one is used for zero or
	/// positive changes, the loss one for negative changes.
	/// </summary>
	[SerializeField] private string m_GainAnimationTrigger;
	[SerializeField] private string m_LossAnimationTrigger;
	[SerializeField] private TextMeshProUGUI m_TxtInventoryAnimAmount;
	[SerializeField] private TextMeshProUGUI m_TxtProductionAnimAmount;
	[SerializeField] private GameObject ProdResourceParticleSystem;
	[SerializeField] private GameObject ResourceParticleSystem;
	/// <summary>
	/// Used as the target height (sizeDelta y) of the slot's RectTransform when expanded or
	/// contracted; the width is kept as it is.
	/// </summary>
	[SerializeField] private float TargetExpandYPos;
	[SerializeField] private float TargetContractYPos;

	[Header("Resource Info")]
	[SerializeField] private EResourceType _ResourceType;
	[SerializeField] private Image ResourceIcon;
	[SerializeField] private TextMeshProUGUI ResourceWonQuantity;
	[SerializeField] private GameObject ResourceWonContainer;

	[Header("Texts")]
	[SerializeField] private TextMeshProUGUI Txt_Production;
	[SerializeField] private TextMeshProUGUI Txt_Value;
	[SerializeField] private TextMeshProUGUI Txt_TerraformingRating;
	[SerializeField] private TextMeshProUGUI m_Txt_FeedbackQuantity;

	[Header("Production")]
	[SerializeField] private Image ProductionGlow;
	[SerializeField] private Transform ProductionChangeContainer;
	[SerializeField] private TextMeshProUGUI ProductionChangequantity;
	[SerializeField] private CanvasGroup ProductionPhaseIndicator;
	[SerializeField] private GameObject IncreaseByTerraformingRatingContainer;

	[Header("Other")]
	[SerializeField] private Image LeftBracket;
	[SerializeField] private Image RightBracket;
	[SerializeField] private Color HighlightedBracketColor;

	[Header("Resource Highlight")]
	[SerializeField] private Image m_HighlightGain;
	[SerializeField] private Image m_HighlightLoss;
	[SerializeField] private Image m_ProductionHighlightGain;
	[SerializeField] private Image m_ProductionHighlightLoss;
	[SerializeField] private Image m_ProductionHighlightMissingReq;
	[SerializeField] private GameObject m_ResourceMissingReq;

	#endregion

	#region PRIVATE FIELDS

	/// <summary>
	/// Cached in Start; the expand and contract sequences read it, so Start must have run before
	/// they are built.
	/// </summary>
	private RectTransform RectTransform;
	/// <summary>
	/// Color of the left bracket at Start; unhighlighting restores both brackets to it.
	/// </summary>
	private Color BaseBracketColor;
	/// <summary>
	/// Last values passed to SetProduction and SetValue; m_Quantity is the ticker's start point and
	/// the base that the terraforming sequence adds to.
	/// </summary>
	private int m_ProductionQuantity;
	private int m_Quantity;

	#endregion

	#region PUBLIC PROPERTIES

	public EResourceType ResourceType
	{
		get { return _ResourceType; }
	}

	#endregion

	#region UNITY METHODS

	private void Start()
	{
		this.RectTransform = GetComponent<RectTransform>();

		this.BaseBracketColor = LeftBracket.color;

		ProductionGlow.gameObject.SetActive(false);
	}

	#endregion

	public void SetProduction(int aValue)
	{
		this.m_ProductionQuantity = aValue;
		Txt_Production.text = this.m_ProductionQuantity.ToString();
	}

	public void SetValue(int aValue)
	{
		this.m_Quantity = aValue;
		Txt_Value.text = this.m_Quantity.ToString();
	}

	/// <summary>
	/// Shows or hides the production glow; isPositive chooses between two fixed tints and defaults
	/// to the positive one.
	/// </summary>
	public void SetProductionGlow(bool aValue, bool isPositive = true)
	{
		if (isPositive)
		{
			ProductionGlow.color = new Color(255f, 238f, 153f);
		}
		else
		{
			ProductionGlow.color = new Color(255f, 34f, 34f);
		}

		ProductionGlow.gameObject.SetActive(aValue);
	}

	public void ShowResourceWon(int quantity)
	{
		// The callback runs first, then the expand tween and the bracket highlight start together,
		// because Join attaches to the last appended item.
		DOTween.Sequence()
			.AppendCallback(() =>
			{
				ResourceWonContainer.SetActive(true);
				ResourceWonQuantity.text = "+" + quantity;
			})
			.Append(GetExpandResourceContainerSequence())
			.Join(GetHighlightBracketSequence());
	}

	public void HideResourceWon()
	{
		// Only runs when ShowResourceWon left the container visible; the container hides at once,
		// the slot contracts, and only after that do the brackets return to their base color.
		if(ResourceWonContainer.activeSelf)
		{
			DOTween.Sequence()
				.AppendCallback(() =>
				{
					ResourceWonContainer.SetActive(false);
				})
				.Append(GetContractResourceContainerSequence())
				.Append(GetUnhighlightBracketSequence());
		}
	}

	public void ShowResourceProduction()
	{
		// Expansion, indicator fade-in and bracket highlight are joined, so all three run over the
		// same ShowResourceAnimationLength.
		DOTween.Sequence()
			.Append(GetExpandResourceContainerSequence())
			.Join(ProductionPhaseIndicator.DOFade(1, MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.ShowResourceAnimationLength))
			.Join(GetHighlightBracketSequence());
	}

	public void HideResourceProduction()
	{
		// Alpha above zero means ShowResourceProduction has run; contraction and fade-out run
		// together, and the brackets are unhighlighted afterwards.
		if(ProductionPhaseIndicator.alpha > 0)
		{
			DOTween.Sequence()
				.Append(GetContractResourceContainerSequence())
				.Join(ProductionPhaseIndicator.DOFade(0, MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.ShowResourceAnimationLength))
				.Append(GetUnhighlightBracketSequence());
		}
	}

	public void ShowAddTerraformingRatingToResource(int aTerraformingRating)
	{
		// Writes the rating text and fires the gain glow's Open trigger while the brackets are
		// highlighted; the slot is not expanded here.
		DOTween.Sequence()
			.AppendCallback(() =>
			{
				IncreaseByTerraformingRatingContainer.SetActive(true);
				Txt_TerraformingRating.text = aTerraformingRating.ToString();
				GainGlowAnimator.SetTrigger("Open");
			})
			.Join(GetHighlightBracketSequence());
	}

	public void HideAddTerraformingRatingToResource()
	{
		if(IncreaseByTerraformingRatingContainer.activeSelf)
		{
			DOTween.Sequence()
				.AppendCallback(() =>
				{
					IncreaseByTerraformingRatingContainer.SetActive(false);
					GainGlowAnimator.SetTrigger("Close");
				})
				.Append(GetUnhighlightBracketSequence());
		}
	}

	private Sequence GetExpandResourceContainerSequence()
	{
		// Keeps the current width and tweens only the height; a new sequence is built on each call
		// so it can be nested in a parent sequence.
		return DOTween.Sequence()
			.Append(RectTransform.DOSizeDelta(new Vector2(RectTransform.sizeDelta.x, TargetExpandYPos), MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.ShowResourceAnimationLength));
	}

	private Sequence GetContractResourceContainerSequence()
	{
		return DOTween.Sequence()
			.Append(RectTransform.DOSizeDelta(new Vector2(RectTransform.sizeDelta.x, TargetContractYPos), MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.ShowResourceAnimationLength));
	}

	private Sequence GetHighlightBracketSequence()
	{
		// The color change is a callback, so it is instant and takes no time inside a parent
		// sequence.
		return DOTween.Sequence()
			.AppendCallback(() =>
			{
				LeftBracket.color = HighlightedBracketColor;
				RightBracket.color = HighlightedBracketColor;
			});
	}

	private Sequence GetUnhighlightBracketSequence()
	{
		return DOTween.Sequence()
			.AppendCallback(() =>
			{
				LeftBracket.color = BaseBracketColor;
				RightBracket.color = BaseBracketColor;
			});
	}

	public void HighlightMissingRequirement(bool aHighlight, bool aIsProduction)
	{
		// The same glow animator is triggered for stock and production; only the highlight object
		// differs.
		string animationTrigger = aHighlight ? "Open" : "Close";
		if (aIsProduction)
		{
			m_ProductionHighlightMissingReq.enabled = aHighlight;
		}
		else
		{
			m_ResourceMissingReq.SetActive(aHighlight);
		}
		MissingRequirementGlowAnimator.SetTrigger(animationTrigger);
	}

	public void HighlightResource(bool aHighlight, bool aIsProduction, bool aIsNegative)
	{
		// At most one of the gain and loss images is enabled, chosen by aIsNegative; aHighlight
		// false disables both in the chosen row, and the other row is left unchanged.
		if (aIsProduction)
		{
			this.m_ProductionHighlightGain.enabled = !aIsNegative && aHighlight;
			this.m_ProductionHighlightLoss.enabled = aIsNegative && aHighlight;
		}
		else
		{
			this.m_HighlightGain.enabled = !aIsNegative && (aHighlight);
			this.m_HighlightLoss.enabled = aIsNegative && (aHighlight);
		}
	}

	/// <summary>
	/// Shows the value with a plus prefix and turns on the positive-tinted production glow.
	/// </summary>
	public void ShowProductionChange(int value)
	{
		ProductionChangeContainer.gameObject.SetActive(true);
		ProductionChangequantity.text = "+" + value;
		this.SetProductionGlow(true);
	}

	public void HideProductionChange()
	{
		ProductionChangeContainer.gameObject.SetActive(false);
		this.SetProductionGlow(false);
	}

	/// <summary>
	/// Plays the quantity change and runs aCallback after its post delay; a null callback is
	/// skipped.
	/// </summary>
	public void TriggerResourceQuantityChangeAnimation(bool aIsProduction, int aEndValue, int aIncreaseQuantity, Action aCallback)
	{
		this.GetResourceQuantityChangeSequence(aIsProduction, aEndValue, aIncreaseQuantity).AppendCallback(delegate
		{
			if (aCallback != null)
			{
				aCallback();
			}
		});
	}

	/// <summary>
	/// Order: feedback (text, particles, animator trigger, sound) at once, wait
	/// ResourceParticleSystemDelay, write aEndValue into stock or production, wait
	/// TimeResourceWonShown, hide the resource-won badge if it is visible, then wait
	/// ResourceQuantityChangePostDelay. aEndValue is the final number shown; aIncreaseQuantity only
	/// sets the feedback text and chooses gain or loss.
	/// </summary>
	public Sequence GetResourceQuantityChangeSequence(bool aIsProduction, int aEndValue, int aIncreaseQuantity)
	{
		// Read once when the sequence is built, so a sequence built during a reload stays instant
		// and silent even if it plays later; while reloading, every interval stays 0 and the first
		// callback does nothing.
		bool isReloadingGame = MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReloadingGame;
		float prependIntervalTime = 0f;
		float showResourceQuantityInterval = 0f;
		float postDelay = 0f;

		if (!isReloadingGame)
		{
			prependIntervalTime = MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.ResourceParticleSystemDelay;
			showResourceQuantityInterval = MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.TimeResourceWonShown;
			postDelay = MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.ResourceQuantityChangePostDelay;
		}

		Sequence seq = DOTween.Sequence()
			.AppendCallback(delegate
			{
				if (!isReloadingGame)
				{
					// Zero counts as a gain; only values below 0 take the loss animations and
					// sounds.
					bool isNegativeIncrease = aIncreaseQuantity < 0;

					if (aIsProduction)
					{
						// Only production changes write this feedback text; stock changes leave it
						// as it was.
						this.m_Txt_FeedbackQuantity.text = aIncreaseQuantity.ToString();

						ProdResourceParticleSystem.GetComponent<ParticleSystem>().Play();

						if (isNegativeIncrease)
						{
							this.LossGlowAnimator.SetTrigger("Pulse");
							this.m_ProductionAnimator.SetTrigger(this.m_LossAnimationTrigger);
							AudioInterface.PlaySound("SFX_RESOURCE_PRODDECREASE");
						}
						else
						{
							this.GainGlowAnimator.SetTrigger("Pulse");
							this.m_ProductionAnimator.SetTrigger(this.m_GainAnimationTrigger);
							AudioInterface.PlaySound("SFX_RESOURCE_PRODINCREASE");
						}

						this.m_TxtProductionAnimAmount.text = aIncreaseQuantity.ToString();
					}
					else
					{
						ResourceParticleSystem.GetComponent<ParticleSystem>().Play();

						if (isNegativeIncrease)
						{
							this.LossGlowAnimator.SetTrigger("Pulse");
							this.m_InventoryAnimator.SetTrigger(this.m_LossAnimationTrigger);
							AudioInterface.PlaySound("SFX_RESOURCE_DECREASE");
						}
						else
						{
							this.GainGlowAnimator.SetTrigger("Pulse");
							this.m_InventoryAnimator.SetTrigger(this.m_GainAnimationTrigger);
							// Stock gains play a sound chosen by resource type, while stock losses
							// and all production changes use shared sounds.
							this.PlayResourceGainSound();
						}

						this.m_TxtInventoryAnimAmount.text = aIncreaseQuantity.ToString();
					}
				}
			})
			.AppendInterval(prependIntervalTime)
			.AppendCallback(delegate
			{
				if (aIsProduction)
				{
					this.SetProduction(aEndValue);
				}
				else
				{
					this.SetValue(aEndValue);
				}
			})
			.AppendInterval(showResourceQuantityInterval)
			.AppendCallback(delegate
			{
				// HideResourceWon starts its own separate sequence, which this sequence does not
				// wait for.
				if (ResourceWonContainer.activeSelf)
				{
					this.HideResourceWon();
				}
			})
			.AppendInterval(postDelay);

		return seq;
	}

	private void PlayResourceGainSound()
	{
		// Resource types without a case play no sound.
		switch (ResourceType)
		{
			case EResourceType.MegaCredit:
				AudioInterface.PlaySound("SFX_RESOURCE_GAIN_MEGACREDIT");
				break;
			case EResourceType.Steel:
				AudioInterface.PlaySound("SFX_RESOURCE_GAIN_STEEL");
				break;
			case EResourceType.Titanium:
				AudioInterface.PlaySound("SFX_RESOURCE_GAIN_TITANIUM");
				break;
			case EResourceType.Plant:
				AudioInterface.PlaySound("SFX_RESOURCE_GAIN_PLANT");
				break;
			case EResourceType.Energy:
				AudioInterface.PlaySound("SFX_RESOURCE_GAIN_ENERGY");
				break;
			case EResourceType.Heat:
				AudioInterface.PlaySound("SFX_RESOURCE_GAIN_HEAT");
				break;
		}
	}

	/// <summary>
	/// Same shape as the quantity change but for stock only, with the production phase indicator
	/// shown before the value update and hidden after it; reload state is not checked here.
	/// </summary>
	public Sequence GetResourceProductionSequence(int aEndValue, bool aWithRandomDelay = false)
	{
		ScaledFloat postDelay = MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.ResourceQuantityChangePostDelay;

		Sequence seq = DOTween.Sequence()
			.AppendCallback(() =>
			{
				ResourceParticleSystem.GetComponent<ParticleSystem>().Play();
				ShowResourceProduction();

			})
			.AppendInterval(MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.ResourceParticleSystemDelay)
			.AppendCallback(() =>
			{
				SetValue(aEndValue);
			})
			.AppendInterval(MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.TimeResourceWonShown)
			.AppendCallback(() =>
			{
				HideResourceProduction();
			})
			.AppendInterval(postDelay);

		// Prepends a wait drawn from LocalRandom between 0 and the post delay, e.g. a 0.4 s post
		// delay gives a start offset anywhere in 0..0.4 s, so slots built with the flag do not all
		// start together.
		if (aWithRandomDelay)
		{
			RandomGeneratorService randomGenerator = MonoSingleton<GameManager>.Instance.Game.GetRandomGeneratorService();
			float randomDelay = randomGenerator.LocalRandom.NextInRange(0f, (float)postDelay);
			seq.PrependInterval(randomDelay);
		}

		return seq;
	}

	public Sequence GetAddTerraformingRatingToResourceSequence(int aEndValue)
	{
		return DOTween.Sequence()
			.AppendCallback(() =>
			{
				ResourceParticleSystem.GetComponent<ParticleSystem>().Play();
				ShowAddTerraformingRatingToResource(aEndValue);

			})
			.AppendInterval(MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.ResourceParticleSystemDelay)
			.AppendCallback(() =>
			{
				// Adds aEndValue to m_Quantity as it stands when this callback runs, not when the
				// sequence was built; e.g. stock 12 and aEndValue 3 shows 15, with 3 also shown as
				// the rating text.
				SetValue(aEndValue + this.m_Quantity);
			})
			.AppendInterval(MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.TimeResourceWonShown)
			.AppendCallback(() =>
			{
				HideAddTerraformingRatingToResource();
			});

	}

	public Sequence GetChangeResourceQuantityTickerSequence(int aEndValue)
	{
		// Captured at build time, so SetValue calls made before the tween plays do not move its
		// start point.
		int startValue = this.m_Quantity;
		float duration = 0f;

		if (!MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReloadingGame)
		{
			// Duration grows with the distance: e.g. 0.05 seconds per unit from 10 to 30 gives 1
			// second; during a reload it stays 0.
			duration = (float)MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.ResourceTickerAnimationSecondsPerUnit * Math.Abs(aEndValue - startValue);
		}

		return DOTween.Sequence()
			.Join(DOTween.To(delegate(float quantity)
			{
				// Rounds toward the start value so the shown number never passes the target
				// mid-tween: counting 10 to 30, 29.7 shows 29; counting 30 to 10, 10.3 shows 11.
				this.SetValue((startValue < aEndValue) ? Mathf.FloorToInt(quantity) : Mathf.CeilToInt(quantity));
			}, (float)startValue, (float)aEndValue, duration));
	}
}
