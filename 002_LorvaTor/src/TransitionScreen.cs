/*
 * Used for screen-change transitions. RenderScreenToSprite snapshots a camera into a RenderTexture
 * that ScreenSprite displays. TriggerTransition sets an Animator parameter named after the
 * transition value, then can wait for the state Base Layer.EndTransitionState before invoking a
 * callback. ScreenManager.ChangeScreenCoroutine takes the snapshot first and triggers the
 * animation after the swap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TransitionScreen : LorvaTor.ScreenModule.BaseScreen
{
	[SerializeField] private Animator		Animator;
    private Coroutine m_CheckEndAnimCoroutine = null;
    public RawImage ScreenSprite;
	/// <summary>
	/// This texture belongs to the screen: it is released when replaced and on destroy.
	/// </summary>
	private RenderTexture m_Rt;

	#region Unity Methods

	/// <summary>Update</summary>
	public void Update()
	{
	}
	private void OnDestroy()
    {
        if(m_Rt != null)
        {
			m_Rt.Release();
        }
        base.OnDestroy();
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Bool, Int and Float read parameters[0] and skip when the array is empty, so they need a
    /// non-null array; Trigger ignores it. A new callback stops the previous wait, so an earlier
    /// callback that had not yet fired is never invoked.
    /// </summary>
    public void TriggerTransition(EScreenTransition aTransition, EScreenTransitionType aTransitionType = EScreenTransitionType.Trigger, Action aCallback = null, object[] parameters = null)
    {
		switch (aTransitionType)
		{
			case EScreenTransitionType.Bool:
				if(parameters.Length == 0)
				{
					break;
				}
                Animator.SetBool(aTransition.ToString(), (bool)parameters[0]);
				break;
			case EScreenTransitionType.Int:
                if (parameters.Length == 0)
                {
                    break;
                }
                Animator.SetInteger(aTransition.ToString(), (int)parameters[0]);
				break;
			case EScreenTransitionType.Float:
                if (parameters.Length == 0)
                {
                    break;
                }
                Animator.SetFloat(aTransition.ToString(), (float)parameters[0]);
				break;
			case EScreenTransitionType.Trigger:
                Animator.SetTrigger(aTransition.ToString());
				break;
		}
		if (aCallback != null)
		{
			if (m_CheckEndAnimCoroutine != null)
			{
                StopCoroutine(m_CheckEndAnimCoroutine);
			}
            m_CheckEndAnimCoroutine = StartCoroutine(EndOfAnimation_Coroutine(aCallback));
        }
    }
    #endregion
    #region Private Methods

    public IEnumerator EndOfAnimation_Coroutine(Action aCallback)
    {
		ScreenSprite.gameObject.SetActive(false);
		// Without an animator controller the end state can never be reached, so the callback fires
		// immediately.
		if (Animator.runtimeAnimatorController == null)
        {
			aCallback?.Invoke();
            yield break;
        }
		// One frame passes first so the animator can begin the transition; the loop then waits
		// until no transition is running and the end state is current.
		yield return null;
        while (Animator.IsInTransition(0)
			|| Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.EndTransitionState") == false)
		{
			yield return null;
		}
        aCallback?.Invoke();
		m_CheckEndAnimCoroutine = null;
    }

	public void RenderScreenToSprite(Camera TargetCam)
	{
		ScreenSprite.gameObject.SetActive(false);
		int screenWidth		= Mathf.FloorToInt(TargetCam.pixelWidth);
		int screenHeight	= Mathf.FloorToInt(TargetCam.pixelHeight);

		if(m_Rt != null)
		{
			m_Rt.Release();
		}
		m_Rt = new RenderTexture(screenWidth, screenHeight, 24);
		// The camera renders once into the texture and is then pointed back at the screen.
		TargetCam.targetTexture = m_Rt;
		TargetCam.Render();

		ScreenSprite.texture = m_Rt;
		TargetCam.targetTexture = null;
	}

    #endregion

    public override bool OnBackButtonClick()
    {
		return false;
    }
}
