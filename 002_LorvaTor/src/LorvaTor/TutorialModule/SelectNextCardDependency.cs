/*
 * Satisfied when the expanded player cards screen reports a change to the configured card id, or
 * to any card when m_CardId is 0. For example, 0 matches 42, while 7 matches only 7.
 */
using LorvaTor.TutorialModule;
using System;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	[Serializable]
	public class SelectNextCardDependency : TutorialDependency
	{
		[SerializeField]
		private int m_CardId;

		protected override void Initialize()
		{
			ExpandPlayerCardsScreen.OnCardChanged += OnCardChanged;
		}

		public override void Cease()
		{
			ExpandPlayerCardsScreen.OnCardChanged -= OnCardChanged;
		}

		private void OnCardChanged(int aCardId)
		{
			if(m_CardId == 0 || m_CardId == aCardId)
			{
				IsSatisfied = true;
			}
		}
	}
}
