/*
 * Shows or hides the CanvasGroup on this object. It either sets alpha at once or runs a DOTween
 * fade lasting FadeDuration seconds, and skips the fade when alpha is already at the target.
 */
using DG.Tweening;
using LorvaTor;
using LorvaTor.Audio;
using UnityEngine;

public class BasePlayerResult : MonoBehaviour
{
	private CanvasGroup m_CanvasGroup;
	public float FadeDuration = 0.35f;

	public void Show(bool aShow, bool aInstant = false)
	{
		if (m_CanvasGroup == null)
			m_CanvasGroup = GetComponent<CanvasGroup>();

		if (aInstant)
			m_CanvasGroup.alpha = aShow ? 1 : 0;
		else
		{
			if (aShow)
			{
				if (m_CanvasGroup.alpha < 1)
					m_CanvasGroup.DOFade(1, FadeDuration);
			}
			else
			{
				if (m_CanvasGroup.alpha > 0)
					m_CanvasGroup.DOFade(0, FadeDuration);
			}
		}
	}
}
