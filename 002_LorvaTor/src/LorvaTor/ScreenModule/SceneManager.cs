using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LorvaTor.ScreenModule
{
	/// <summary>
	/// Keeps its own list of scenes it has loaded, so repeated additive loads and unloads of
	/// unknown scenes can be answered at once without touching Unity's scene manager.
	/// </summary>
	public class SceneManager : MonoSingleton<SceneManager>
	{
		private SceneMap		SceneMap;
		private List<EScene>	LoadedScenes = new List<EScene>();

		public void Initialize(SceneMap aSceneMap)
		{
			SceneMap = aSceneMap;
			LoadedScenes = new List<EScene>();
		}

		/// <summary>Load given scene by using the scene manager.</summary>
		/// <param name="aSceneToLoad">The scene to load</param>
		/// <param name="aSceneLoadMode">Multiple or Single</param>
		/// <param name="aCallback">The callback to trigger once scene is loaded (WARNING: Not on Add Multiple scene to current)</param>
		public void LoadScene(EScene				aSceneToLoad,
							  LoadSceneMode			aSceneLoadMode = LoadSceneMode.Additive,
							  System.Action			aCallback = null)
		{
			// The list is updated before the asynchronous load starts, so a second additive
			// request for the same scene that arrives mid-load returns at once and runs its
			// callback early.
			switch(aSceneLoadMode)
			{
				case LoadSceneMode.Single:
					// A single-mode load replaces every open scene, so only the new one stays
					// tracked.
					LoadedScenes.Clear();
					LoadedScenes.Add(aSceneToLoad);
					break;
				case LoadSceneMode.Additive:
					if (LoadedScenes.Contains(aSceneToLoad))
					{
						// An additive load of an already tracked scene loads nothing and calls
						// back straight away.
						aCallback?.Invoke();
						return;
					}
					LoadedScenes.Add(aSceneToLoad);
					break;
			}
			string sceneName = SceneMap.GetSceneName(aSceneToLoad);
			StartCoroutine(LoadSceneCoroutine(sceneName, aSceneLoadMode, aCallback));
		}

		private IEnumerator LoadSceneCoroutine(string			aSceneToLoad,
											   LoadSceneMode	aSceneMode,
											   System.Action	aCallback = null)
        {
			yield return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(aSceneToLoad, aSceneMode);
            aCallback?.Invoke();
		}

        /// <summary>Unload given scene.</summary>
        /// <param name="aSceneToUnload">The scene to unload</param>
        /// <param name="aCallback">The callback to trigger once scene is unloaded</param>
        public void UnloadScene(EScene			aSceneToUnload,
								System.Action	aCallback = null)
		{
			// Unloading a scene this manager did not load still runs the callback, so callers can
			// chain on it either way.
			if (LoadedScenes.Contains(aSceneToUnload))
			{
				string name = SceneMap.GetSceneName(aSceneToUnload);
				LoadedScenes.Remove(aSceneToUnload);
				StartCoroutine(UnloadSceneCoroutine(name, aCallback));
			}
			else
			{
				aCallback?.Invoke();
			}
		}
		private IEnumerator UnloadSceneCoroutine(string			aSceneName,
												 System.Action	aCallback = null)
		{
			yield return UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(aSceneName);
            aCallback?.Invoke();
		}
	}
}
