// Stand-in of the online services: starts the accounts' REST service and the game server.
using System;
using System.Threading;
using RentaBex.Common.Plugin.Domain.Data;

namespace Servers
{
	/// <summary>
	/// Servers.exe accounts.json: serves the accounts of that file on the ports of the game's
	/// NetworkParameters (the same settings), on this machine, until stopped.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] aArgs)
		{
			if (aArgs.Length != 1)
			{
				Console.Error.WriteLine("usage: Servers.exe <accounts.json>");
				return 2;
			}
			Accounts lAccounts = Accounts.Load(aArgs[0]);
			NetworkParameters lParameters = NetworkParameters.FromSettings();
			new AccountServer(lAccounts, lParameters.RestPort).Start();
			new GameServer(lAccounts, lParameters.GameServerPort).Start();
			Console.WriteLine("Serving on 127.0.0.1: REST " + lParameters.RestPort + ", game " + lParameters.GameServerPort);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
