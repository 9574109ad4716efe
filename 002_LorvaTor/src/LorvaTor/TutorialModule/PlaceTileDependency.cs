/*
 * Satisfied when the given player places a tile of the configured grid tile type, as reported by
 * the static tile placed event that Initialize subscribes to and Cease releases.
 */
using LorvaTor.TutorialModule;

namespace LorvaTor.TutorialModule
{
	public class PlaceTileDependency : TutorialDependency
	{
		public int PlayerLocalID;
		[UnityEngine.SerializeField]
		private EGridTileType m_Type;

		protected override void Initialize()
		{
			PlaceTilePlayerAction.OnTilePlaced += OnTilePlaced;
		}

		public override void Cease()
		{
			PlaceTilePlayerAction.OnTilePlaced -= OnTilePlaced;
		}

		private void OnTilePlaced(int aPlayerLocalID, EGridTileType aTileType)
		{
			if (aPlayerLocalID == PlayerLocalID && aTileType == m_Type)
			{
				IsSatisfied = true;
			}
		}
	}
}
