/*
 * Satisfied when a corporation is set on the given player's board; the corporation type itself is
 * ignored. The board data found in Initialize is kept so that Cease detaches from the same object.
 */
using LorvaTor.TutorialModule;

namespace LorvaTor.TutorialModule
{
	public class SelectCorporationDependency : TutorialDependency
	{
		public int PlayerLocalID;

		private TM_PlayerBoardData m_BoardData;

		protected override void Initialize()
		{
			m_BoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(PlayerLocalID);
			m_BoardData.OnCorporationSet += OnCorporationSet;
		}

		public override void Cease()
		{
			m_BoardData.OnCorporationSet -= OnCorporationSet;
		}

		private void OnCorporationSet(int aPlayerLocalID, ECorporationType aCorporationType)
		{
			if (aPlayerLocalID == PlayerLocalID)
			{
				IsSatisfied = true;
			}
		}
	}
}
