using LorvaTor;
using RentaBex.Common.Plugin.Domain.Data;
using TorsaNix.OAuth2;

namespace TorsaNix.Foundation
{
	/// <summary>
	/// The application object of the online services: where they are (NetworkParameters, read
	/// from the settings unless a subclass sets them) and the sign-in gate the REST calls share.
	/// </summary>
	public class CoreApplication : MonoSingleton<CoreApplication>
	{
		#region Fields

		private NetworkParameters m_NetworkParameters;
		private OAuthGate m_OAuthGate;

		#endregion

		#region Properties

		public NetworkParameters NetworkParameters
		{
			get
			{
				if (m_NetworkParameters == null)
				{
					m_NetworkParameters = NetworkParameters.FromSettings();
				}
				return m_NetworkParameters;
			}
			protected set { m_NetworkParameters = value; }
		}

		public OAuthGate OAuthGate
		{
			get
			{
				if (m_OAuthGate == null)
				{
					m_OAuthGate = new OAuthGate(NetworkParameters);
				}
				return m_OAuthGate;
			}
		}

		#endregion
	}
}
