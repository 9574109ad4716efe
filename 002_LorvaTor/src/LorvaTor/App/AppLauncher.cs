/*
 * Boots the app: creates and initializes a persistent ApplicationManager, then initializes each
 * configured module under a Modules object beneath it, with a frame wait after each. Finally it
 * notifies the manager and the initialized modules and destroys the loading screen and this
 * launcher.
 */
using System.Collections;

using UnityEngine;


namespace LorvaTor.App
{
	public class AppLauncher : MonoBehaviour
	{
		#region Attributes

		[ HideInInspector ] [ SerializeField ]
		public AppConfig		AppConfig;

		public GameObject		ApplicationManagerPrefab;
		public GameObject		InitialScreen;

		private GameObject		m_ApplicationManagerObj;

		#endregion


		#region METHODS

		private void Start()
		{
			StartCoroutine( Initialization_Coroutine() );
		}

		public IEnumerator Initialization_Coroutine()
		{
			//----------
			// Create ApplicationManager and initialize it
			InitializeApplicationManager();

			//----------
			// Create all modules admin
			yield return InitializeAllModules();

			yield return new WaitForEndOfFrame();

			//----------
			// End of loading
			MonoSingleton<ApplicationManager>.Instance.OnAppInitializationDone();

			foreach ( BaseModule module in AppConfig.Modules )
			{
				// Runs after the manager's notification; modules not reporting HasBeenInitialized
				// are skipped.
				if ( module.HasBeenInitialized )
					module.OnInitiationCompleted();
			}


			// Destroy everything about initialization
			Destroy( this.InitialScreen );
			Destroy( this.gameObject );
		}
			
		private void InitializeApplicationManager()
		{
			this.m_ApplicationManagerObj = Instantiate( ApplicationManagerPrefab );
			this.m_ApplicationManagerObj.GetComponent< ApplicationManager >().Initialize();
			DontDestroyOnLoad( this.m_ApplicationManagerObj );
		}


		private IEnumerator	InitializeAllModules()
		{
			GameObject modulesParentObj = new GameObject("Modules");
			// Parented under the manager, the modules survive scene loads with it, so the manager
			// must be created first.
			modulesParentObj.transform.SetParent( this.m_ApplicationManagerObj.transform );

			foreach ( BaseModule module in AppConfig.Modules )
			{
				// Debug-only modules are initialized only in debug builds, but the frame wait
				// happens for every module.
				if ( !module.UseInDebugOnly || Debug.isDebugBuild )
				{
					module.GlobalInit( modulesParentObj.transform );
				}

				yield return new WaitForEndOfFrame();
			}
		}

		#endregion
	}
}
