// Stand-in of the online services: the game server (sessions and the main lobby).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.zenmerix.async;
using RentaBex.PlayReal.Plugin.Network;

namespace Servers
{
	/// <summary>
	/// The game server on 127.0.0.1:port, speaking the frames of the game's ServerConnection. A
	/// session opens for the account whose sign-in token the client shows; an open session may ask
	/// the statistics and enter and leave the main lobby. Other requests are logged and left
	/// unanswered.
	/// </summary>
	public class GameServer
	{
		#region Fields

		private readonly Accounts m_Accounts;
		private readonly TcpListener m_Listener;

		/// <summary>The open sessions, the statistics' player count.</summary>
		private int m_Sessions;

		#endregion

		public GameServer(Accounts aAccounts, int aPort)
		{
			m_Accounts = aAccounts;
			m_Listener = new TcpListener(IPAddress.Loopback, aPort);
		}

		public void Start()
		{
			m_Listener.Start();
			Thread lThread = new Thread(Accept) { IsBackground = true, Name = "GameServer" };
			lThread.Start();
		}

		public void Stop()
		{
			m_Listener.Stop();
		}

		private void Accept()
		{
			while (true)
			{
				TcpClient lClient;
				try
				{
					lClient = m_Listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				Thread lThread = new Thread(() => Serve(lClient)) { IsBackground = true, Name = "GameServer client" };
				lThread.Start();
			}
		}

		/// <summary>
		/// Answers one client's requests until it goes away.
		/// </summary>
		private void Serve(TcpClient aClient)
		{
			SoldeLix lModel = new SoldeLix();
			Account lAccount = null;
			using (aClient)
			{
				try
				{
					NetworkStream lStream = aClient.GetStream();
					object lRequest;
					while ((lRequest = ServerConnection.ReadMessage(lStream, lModel)) != null)
					{
						foreach (object lAnswer in Answer(lRequest, ref lAccount))
						{
							ServerConnection.WriteMessage(lStream, lModel, lAnswer);
						}
					}
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + e.Message);
				}
				if (lAccount != null)
				{
					Interlocked.Decrement(ref m_Sessions);
				}
			}
		}

		/// <summary>
		/// The answers to a request of the client whose session is aAccount's (null before one opens).
		/// </summary>
		private object[] Answer(object aRequest, ref Account aAccount)
		{
			if (aRequest is AsyncAuthRequest lAuth && aAccount == null)
			{
				Account lAccount = m_Accounts.ByToken(lAuth.token);
				if (lAccount == null || lAccount.UserId != lAuth.w_w_w_id)
				{
					return new object[] { new AsyncConnectionErrorRequest() };
				}
				aAccount = lAccount;
				Interlocked.Increment(ref m_Sessions);
				com.zenmerix.Player lPlayer = new com.zenmerix.Player { w_w_w_id = lAccount.UserId, name = lAccount.LoginName, avatar = new com.zenmerix.Avatar { image = lAccount.Avatar } };
				return new object[] { new AsyncConnectedRequest { session = new Session(), player = lPlayer } };
			}
			if (aAccount != null && aRequest is AskServerStatisticsRequest)
			{
				// This stand-in hosts no games.
				return new object[] { new ServerStatisticsRequest { players = m_Sessions, hosted_games = 0 } };
			}
			if (aAccount != null && aRequest is EnterLobbyRequest)
			{
				return new object[] { new LobbyEnteredRequest(), new GameList() };
			}
			if (aAccount != null && aRequest is ExitLobbyRequest)
			{
				return new object[] { new LobbyExitedRequest() };
			}
			Console.WriteLine("GameServer: " + aRequest.GetType().Name + " not handled");
			return new object[0];
		}
	}
}
