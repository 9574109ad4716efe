/*
 * Popup that shows one of three action panels (standard projects, milestones or awards), chosen by
 * the EActionType passed to InitInfo. OnCloseButtonClick locks the buttons and fires the "Close"
 * trigger on the animator for the current type. HideScreen removes the popup through the HUD
 * screen manager and clears the selected state of the top action buttons. Clicks on the black
 * overlay, the back button, the start of a replay and another player's move all lead to
 * OnCloseButtonClick.
 */
using LorvaTor.ScreenModule;
using UnityEngine;

public class ActionPopup : BaseScreen
{
	[Header("Action Panels")]
	public TogglePanel StandardProjects = default;
	public TogglePanel Milestones = default;
	public TogglePanel Awards = default;

	[Header("Animator")] [SerializeField] private Animator m_AnimatorStandardProject = default;
	[SerializeField] private Animator m_AnimatorMilestones = default;
	[SerializeField] private Animator m_AnimatorAwards = default;
	[SerializeField] private CanvasGroup m_CanvasGroupButtons = default;

	private EActionType m_Type;

	#region LifeCycle

	protected override void Awake()
	{
		base.Awake();
		AttachListeners();
	}

	/// <summary>
	/// The handlers sit on static events, which would keep calling this popup after it is destroyed
	/// unless they are removed here.
	/// </summary>
	private void OnDestroy()
	{
		DetachListeners();
		base.OnDestroy();
	}

	#endregion

	#region ListnersManagment

	private void AttachListeners()
	{
		HUDScreen.BlackOverlayClicked += OnCloseButtonClick;
		GameFlow.GameReplayStatusChanged += OnGameReplayStatusChanged;
		ActionPhase.OtherPlayerHasPlayed += OnOnlinePlayerHasPlayed;
	}

	private void DetachListeners()
	{
		HUDScreen.BlackOverlayClicked -= OnCloseButtonClick;
		GameFlow.GameReplayStatusChanged -= OnGameReplayStatusChanged;
		ActionPhase.OtherPlayerHasPlayed -= OnOnlinePlayerHasPlayed;

	}

	private void OnGameReplayStatusChanged(object aSender, GameReplayStatusChangedArgs aArgs)
	{
		if (aArgs.IsReplay)
		{
			OnCloseButtonClick();
		}
	}


	private void OnOnlinePlayerHasPlayed(object aSender, OtherPlayerHasPlayedArgs aArgs)
	{
		OnCloseButtonClick();
	}

	#endregion


	public override void InitInfo(object aInitInfo = null)
	{
		ActivatePopup((EActionType)aInitInfo);
	}


	public void ActivatePopup(EActionType aAction)
	{
		m_Type = aAction;
		// Each panel is shown only when its type matches, so at most one is visible.
		StandardProjects.ShowPanel(m_Type == EActionType.StandardProject);
		Milestones.ShowPanel(m_Type == EActionType.Milestone);
		Awards.ShowPanel(m_Type == EActionType.Award);
	}

	public EActionType GetActionType()
	{
		return m_Type;
	}

	public void OnCloseButtonClick()
	{
		// The buttons stay locked even when m_Type matches no case and no animator is triggered.
		m_CanvasGroupButtons.interactable = false;

		switch (m_Type)
		{
			case EActionType.StandardProject:
				m_AnimatorStandardProject.SetTrigger("Close");
				break;
			case EActionType.Milestone:
				m_AnimatorMilestones.SetTrigger("Close");
				break;
			case EActionType.Award:
				m_AnimatorAwards.SetTrigger("Close");
				break;
		}
	}

	public override bool OnBackButtonClick()
	{
		OnCloseButtonClick();
		return true;
	}

	public override void HideScreen()
	{
		GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(this, false);
		GameManager.Instance.Game.HUD.TopActionButtons.DisableSelectedStateAllButtons();
	}
}
