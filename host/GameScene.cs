using UnityEngine;

namespace Host
{
	/// <summary>
	/// What the game scene held: the camera, the game object (TM_Game) with its board, camera
	/// controller and synchronizer with the game server, and one board tile a slot of the board's
	/// data set, each with the collider a tap hits; in a pass-and-play game, the popup asking to
	/// pass the device. Art is blank. The templates are made with the others at the boot; each load
	/// of the scene copies them.
	/// </summary>
	public static class GameScene
	{
		#region Attributes

		/// <summary>The scene's name, as the scene map names it.</summary>
		public const string NAME = "Gamescene";

		/// <summary>The world distance between two tile positions of the grid (one grid unit).</summary>
		private const float TILE_SPACING = 2f;

		#endregion

		#region Methods

		/// <summary>Makes the templates and registers the scene's builder.</summary>
		public static void Register()
		{
			Component lGame = TemplateBuilder.Build( "Game", "TM_Game" );
			var lBoard = (Component)GameTypes.GetValue( lGame, "Board" );
			var lContainer = (Transform)GameTypes.GetValue( lBoard, "HexagonalBoardTileContainer" );
			// The tiles find the controller of their look on their parent.
			Component lLook = TemplateBuilder.AddFilled( lContainer.gameObject, GameTypes.Get( "VisualTileController" ), 1 );
			// The planet's mesh is blank: one vertex, whose colour the tiles' changes fade.
			( (MeshFilter)GameTypes.GetValue( lLook, "planetMeshFilter" ) ).sharedMesh = new Mesh { vertices = new Vector3[ 1 ], colors32 = new Color32[ 1 ] };
			// The game's synchronizer with the game server (a lost connection quits the game; offline it removes itself).
			GameTypes.Set( lGame.gameObject.AddComponent<OnlineGameSynchronizer>(), "game", lGame );
			Component lTile = TemplateBuilder.Build( "HexTile", "HexagonalBoardTile" );
			lTile.gameObject.AddComponent<MeshRenderer>();
			lTile.gameObject.AddComponent<Collider>().radius = TILE_SPACING / 2f;

			UnityEngine.SceneManagement.SceneManager.RegisterScene( NAME, () =>
			{
				var lCamera = new GameObject( "Main Camera" );
				lCamera.tag = "MainCamera";
				lCamera.AddComponent<Camera>();
				lCamera.transform.position = new Vector3( 0f, 0f, -100f );

				Component lGameCopy = Object.Instantiate( lGame );
				lGameCopy.name = "Game";
				var lTiles = (Transform)GameTypes.GetValue( GameTypes.GetValue( lGameCopy, "Board" ), "HexagonalBoardTileContainer" );
				foreach ( HexagonalGridTileInfo lInfo in GameManager.Instance.DataSet.BoardDataSet.GridTiles )
				{
					var lTileCopy = (HexagonalBoardTile)Object.Instantiate( lTile, lTiles );
					lTileCopy.BoardTileID = lInfo.TileID;
					lTileCopy.transform.position = Layout( lInfo.TilePosition );
				}
				if ( ( (TM_GameInfo)TM_NordadexManager.Instance.ServerConnection.GameInfo ).IsPassAndPlayGame() )
				{
					// Two humans on one device: between turns the game waits for the next one to take it.
					var lPassDevice = new GameObject( "PassDevicePopup" );
					lPassDevice.AddComponent<ActivateOnDevicePassed>();
					var lPopup = lPassDevice.AddComponent<HUD_PassDevicePopup>();
					GameTypes.Set( lPopup, "m_PopupTextLocalizationId", "GameMessage/PassDevice" );
					GameTypes.Set( lPopup, "m_PauseGameflowUntilConfirmation", true );
				}
				if ( TM_NordadexManager.Instance.ServerConnection.GameInfo.IsOnline )
				{
					// An online game: the notice that an opponent forfeited (it waits hidden for the server's word).
					GameTypes.Set( new GameObject( "OpponentForfeitedPopup" ).AddComponent<HUD_OpponentForfeitedPopup>(), "m_PopupTextLocalizationId", "GameMessage/OpponentForfeited" );
				}
			} );
		}

		/// <summary>
		/// A tile's place on the board's plane, facing the camera, from its cube position (x + y + z
		/// = 0): rows of hexagons, one spacing apart, so no two tiles' colliders overlap.
		/// </summary>
		private static Vector3 Layout( Vector3 aCube )
		{
			return new Vector3( ( aCube.x + aCube.z / 2f ) * TILE_SPACING, aCube.z * TILE_SPACING * 0.866f, 0f );
		}

		#endregion
	}
}
