/*
 * Shows a UI arrow only while the current tutorial step asks for its ArrowType. When shown, the
 * arrow is moved under the tutorial screen's arrow container, keeping its world position and
 * zeroing local z. It returns to its original parent when hidden or destroyed, unless
 * DoNotMoveParent is set. Start handles arrows that appear mid-step; the step start and end
 * handlers react to later changes.
 */
using LorvaTor.LoggerModule;
using LorvaTor.TutorialModule;
using UnityEngine;

public class TutorialArrow : MonoBehaviour
{
	public ETutorialArrow ArrowType;

	private Transform Parent;

	public bool DoNotMoveParent = false;

	//#######################################################
	//
	private void Awake()
	{
		// Cached in Awake, before any Activate, so ResetParent can return the arrow to where it
		// was authored.
		Parent = transform.parent;
	}

	private void Start()
	{
		if (TM_TutorialManager.Instance.IsTutorialActive() && TM_TutorialManager.Instance.CurrentTMTutorial != null && TM_TutorialManager.Instance.CurrentTMTutorial.IsOngoing
			&& TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep.ArrowType == this.ArrowType)
		{
			Activate();
		}
		else
		{
			Deactivate();
		}
	}

	private void OnDestroy()
	{
		ResetParent();
	}

	//#######################################################
	//
	public void Activate()
	{
		// Already under the container means already active, so this returns early. With
		// DoNotMoveParent this check never matches, and only SetActive runs.
		if (this.transform.parent == TM_TutorialManager.Instance.TutorialScreen.ArrowContainer.transform)
		{
			return;
		}

		this.gameObject.SetActive(true);
		if (!DoNotMoveParent)
		{
			this.transform.SetParent(TM_TutorialManager.Instance.TutorialScreen.ArrowContainer.transform, true);
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 0);
		}
	}

	public void Deactivate()
	{
		// Returning when already inactive also skips ResetParent, so calling this twice is
		// harmless.
		if (gameObject.activeSelf == false)
		{
			return;
		}

		this.gameObject.SetActive(false);
		if (!DoNotMoveParent)
		{
			ResetParent();
		}
	}

	public void ResetParent()
	{
		this.transform.SetParent(Parent, true);
		this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 0);
	}

	//#######################################################
	//
	public void OnTutorialStepStart(Object aSender)
	{
		TM_TutorialStepBehaviour behaviour = aSender as TM_TutorialStepBehaviour;
		if (behaviour == null)
		{
			return;
		}

		if (behaviour.TMData.ArrowType == this.ArrowType)
		{
			Activate();
		}
	}

	public void OnTutorialStepEnd(Object aSender, Object aArgs)
	{
		// Any step end hides the arrow, whatever its type. The next step's start handler re-shows
		// it if the type matches.
		TM_TutorialStepBehaviour behaviour = aSender as TM_TutorialStepBehaviour;
		if (behaviour == null)
		{
			return;
		}

		Deactivate();
	}
}
