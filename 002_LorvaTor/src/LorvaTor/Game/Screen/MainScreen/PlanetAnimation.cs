using System;
using DG.Tweening;
using UnityEngine;

namespace LorvaTor.Game.Screen.MainScreen
{
	/// <summary>
	/// The planet's move of the background screen's exit: it lasts m_Duration, then calls back,
	/// so the game scene loads once the planet is in place.
	/// </summary>
	public class PlanetAnimation : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("Length of the planet animation in seconds.")]
		private float m_Duration = 1.5f;

		/// <summary>Plays the planet animation and calls aCallback when it ends.</summary>
		public void ActivatePlanetAnim(Action aCallback)
		{
			DOTween.Sequence()
				.AppendInterval(m_Duration)
				.AppendCallback(() =>
				{
					if (aCallback != null)
					{
						aCallback();
					}
				});
		}
	}
}
