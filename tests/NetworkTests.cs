/*
 * These tests check the game server client in two ways: offline, where a local game starts without
 * any network, and online, against a loopback listener on this machine that plays the server's
 * role. In the online test, the test reads the client's request and writes the reply through the
 * same ServerConnection read and write methods and the client's own GameDataModel, so both ends
 * use one wire format. Replies are awaited by calling Update repeatedly through Pump rather than
 * by blocking on the socket.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using com.zenmerix.async;
using LorvaTor.EltaVio;
using RentaBex.Common.Plugin.Domain.Data;
using RentaBex.PlayReal.Plugin.Network;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The game server client, offline and against a socket on this machine.
	/// </summary>
	public class NetworkTests : EngineTest
	{
		[ Fact ]
		public void LocalGame_IsCreatedWithoutTheServer()
		{
			GameManager manager = new GameObject( "GameManager" ).AddComponent< GameManager >();
			manager.DataSet = ScriptableObject.CreateInstance< TM_GameDataSet >();
			manager.DataSet.GameVariantDataSet = ScriptableObject.CreateInstance< GameVariantDataSet >();
			TM_ServerConnectionHandler handler = new TM_ServerConnectionHandler();
			GameConfigurationData started = null;
			handler.GameStartEvent += configuration => started = configuration;

			Assert.False( handler.GameInfo.IsOnline );
			// No pumping happens before the assertions, so the test expects CreateGame to return
			// null offline and to have raised GameStartEvent before it returns.
			Assert.Null( handler.CreateGame( "local", new List< int > { 1, 2 }, false, 0, 0, false, 0 ) );

			Assert.NotNull( started );
			Assert.Equal( new[] { 1, 2 }, handler.GameInfo.GameState.Base.NextPlayers );
			Assert.NotEqual( ConnectionState.Online, handler.ServerConnection.ConnectionState );
		}

		[ Fact ]
		public void ServerConnection_SendsRequests_AndRaisesReplies()
		{
			// Port 0 lets the OS pick a free port, which is read back from LocalEndpoint and given
			// to the client.
			TcpListener listener = new TcpListener( IPAddress.Loopback, 0 );
			listener.Start();
			try
			{
				int port = ( (IPEndPoint) listener.LocalEndpoint ).Port;
				ServerConnection connection = new ServerConnection( new NetworkParameters { GameServerPort = port } );
				bool connected = false;
				LobbyEnteredRequest entered = null;
				connection.ConnectedToServerEvent += () => connected = true;
				connection.LobbyEnteredEvent += reply => entered = reply;

				connection.Connect();
				// AcceptTcpClient blocks until a client arrives, so Connect must come first or the
				// test hangs here.
				using ( TcpClient server = listener.AcceptTcpClient() )
				{
					// The request is sent only after ConnectedToServerEvent has fired.
					Pump( connection, () => connected );
					connection.EnterLobbyRequest();
					object request = ServerConnection.ReadMessage( server.GetStream(), connection.GameDataModel );
					ServerConnection.WriteMessage( server.GetStream(), connection.GameDataModel, new LobbyEnteredRequest() );
					Pump( connection, () => entered != null );

					Assert.IsType< EnterLobbyRequest >( request );
					Assert.NotNull( entered );
				}
				connection.Disconnect();
			}
			finally
			{
				// Runs even when an assertion throws, so the port is freed.
				listener.Stop();
			}
		}

		/// <summary>
		/// Polls at most 500 times with 10 ms sleeps, about five seconds, and returns silently on
		/// timeout so the caller's assertions report the failure.
		/// </summary>
		private static void Pump( ServerConnection aConnection, System.Func< bool > aDone )
		{
			for ( int i = 0; i < 500 && !aDone(); i++ )
			{
				aConnection.Update();
				Thread.Sleep( 10 );
			}
		}
	}
}
