/*
 * Satisfied when the given player performs a heat conversion. Before listening, Initialize tops up
 * the tutorial human player's heat so that at least one conversion is affordable.
 */
using LorvaTor.TutorialModule;

namespace LorvaTor.TutorialModule
{
	public class ConvertHeatActionDependency : TutorialDependency
	{
		public int PlayerLocalID;

		protected override void Initialize()
		{
			TM_PlayerProductionResourceData vHeatData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(TM_TutorialManager.Instance.CurrentTMTutorial.HumanPlayerId).ResourceBank.Heat;
			int vConversionQuantity = MonoSingleton<GameManager>.Instance.DataSet.ConversionDataSet.GetConversionQuantityByResourceType(EResourceType.Heat);

			// This only raises heat: with 3 heat and a conversion quantity of 8 the quantity
			// becomes 8, while 12 heat is left unchanged.
			if (vHeatData.Quantity < vConversionQuantity)
			{
				vHeatData.SetQuantityValue(vConversionQuantity);
			}

			HeatConversionPlayerAction.OnHeatConversionDone += OnHeatConversionDone;
		}

		public override void Cease()
		{
			HeatConversionPlayerAction.OnHeatConversionDone -= OnHeatConversionDone;
		}

		private void OnHeatConversionDone(int aPlayerLocalID)
		{
			if (aPlayerLocalID == PlayerLocalID)
			{
				IsSatisfied = true;
			}
		}
	}
}
