/*
 * Satisfied when the given player performs a plant conversion. Before listening, Initialize raises
 * the tutorial human player's plants to at least one conversion's worth.
 */
using LorvaTor.TutorialModule;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	public class ConvertPlantActionDependency : TutorialDependency
	{
		[SerializeField]
		int PlayerLocalID;

		protected override void Initialize()
		{
			// Plants are topped up for CurrentTMTutorial.HumanPlayerId, while the handler matches
			// the serialized PlayerLocalID, so these are separate settings.
			TM_PlayerProductionResourceData vPlantData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(TM_TutorialManager.Instance.CurrentTMTutorial.HumanPlayerId).ResourceBank.Plant;
			int vConversionQuantity = MonoSingleton<GameManager>.Instance.DataSet.ConversionDataSet.GetConversionQuantityByResourceType(EResourceType.Plant);

			if (vPlantData.Quantity < vConversionQuantity)
			{
				vPlantData.SetQuantityValue(vConversionQuantity);
			}

			PlantConversionPlayerAction.OnPlantConversionDone += OnPlantConversionDone;
		}

		public override void Cease()
		{
			PlantConversionPlayerAction.OnPlantConversionDone -= OnPlantConversionDone;
		}

		private void OnPlantConversionDone(int aPlayerID)
		{
			if (this.PlayerLocalID == aPlayerID)
			{
				this.IsSatisfied = true;
			}
		}
	}
}
