using System;

namespace RentaBex.Common.Plugin.Domain.Data
{
	/// <summary>
	/// Where the online services are: the game server's host and port, and the REST base from
	/// which the accounts, ranks, awards, game data, avatars, the online-version file and the
	/// reachability check are served. All point at this machine unless a setting (the environment
	/// variables below) says otherwise, so no run calls a host the code names.
	/// </summary>
	[Serializable]
	public class NetworkParameters
	{
		#region Settings

		/// <summary>Environment variable: the services' host name or address.</summary>
		public const string HOST_SETTING = "LORVATOR_SERVER_HOST";
		/// <summary>Environment variable: the game server's TCP port.</summary>
		public const string GAME_PORT_SETTING = "LORVATOR_GAME_PORT";
		/// <summary>Environment variable: the REST services' HTTP port.</summary>
		public const string REST_PORT_SETTING = "LORVATOR_REST_PORT";

		#endregion

		#region Fields

		public string Host = "127.0.0.1";
		public int GameServerPort = 47800;
		public int RestPort = 47801;

		/// <summary>
		/// The game's name for the services (ranks are kept per game type).
		/// </summary>
		public string GameType = "lorvator";

		#endregion

		#region Addresses

		/// <summary>The REST base address, ending with a slash.</summary>
		public string RestBaseUrl
		{
			get { return "http://" + Host + ":" + RestPort + "/"; }
		}

		/// <summary>The base address of the players' avatar images.</summary>
		public string AvatarBaseUrl
		{
			get { return RestBaseUrl + "avatars/"; }
		}

		/// <summary>The base address of the online-version file.</summary>
		public string VersionFileBaseUrl
		{
			get { return RestBaseUrl + "game-data/"; }
		}

		/// <summary>The address fetched to learn whether the services can be reached.</summary>
		public string PingUrl
		{
			get { return RestBaseUrl + "ping"; }
		}

		#endregion

		/// <summary>
		/// The parameters of this run: the defaults (this machine), with each environment variable
		/// that is set taking the place of its default.
		/// </summary>
		public static NetworkParameters FromSettings()
		{
			NetworkParameters lParameters = new NetworkParameters();
			string lHost = Environment.GetEnvironmentVariable(HOST_SETTING);
			if (!string.IsNullOrEmpty(lHost))
			{
				lParameters.Host = lHost;
			}
			int lPort;
			if (int.TryParse(Environment.GetEnvironmentVariable(GAME_PORT_SETTING), out lPort))
			{
				lParameters.GameServerPort = lPort;
			}
			if (int.TryParse(Environment.GetEnvironmentVariable(REST_PORT_SETTING), out lPort))
			{
				lParameters.RestPort = lPort;
			}
			return lParameters;
		}
	}
}
