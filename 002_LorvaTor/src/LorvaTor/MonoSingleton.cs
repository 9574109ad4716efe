using UnityEngine;

namespace LorvaTor
{
	/// <summary>
	/// A component of which one instance is reached through <see cref="Instance"/>. A subclass of T
	/// (TM_NordadexManager for NordadexManager) registers under T, so both T.Instance and the
	/// subclass's cast of it find the same object.
	/// </summary>
	public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		#region Attributes

		/// <summary>The registered instance; set in Awake, cleared in OnDestroy.</summary>
		private static T m_Instance;

		#endregion

		#region Properties

		/// <summary>
		/// The instance: the registered one, else one found in the scene (subclasses included),
		/// else a new object carrying T, so a manager asked for before its prefab exists still
		/// answers.
		/// </summary>
		public static T Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = FindObjectOfType<T>();
					if (m_Instance == null)
					{
						m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return m_Instance;
			}
		}

		/// <summary>True while an instance is registered and alive; reading it creates nothing.</summary>
		public static bool IsInstantiated
		{
			get { return m_Instance != null; }
		}

		#endregion

		#region Unity Methods

		/// <summary>Registers this object as the instance; the newest object wins.</summary>
		protected virtual void Awake()
		{
			m_Instance = (T)this;
		}

		/// <summary>Unregisters this object, unless another one took its place already.</summary>
		protected virtual void OnDestroy()
		{
			if (ReferenceEquals(m_Instance, this))
			{
				m_Instance = null;
			}
		}

		#endregion
	}
}
