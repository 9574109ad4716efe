// Part of the stand-in of the game engine: scenes are builders that the host registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1,
	}

	/// <summary>
	/// A scene: its name, its place in the registration order and the root objects its builder made.
	/// </summary>
	public struct Scene
	{
		internal SceneManager.SceneData m_Data;

		public string name { get { return m_Data != null ? m_Data.m_Name : ""; } }
		public int buildIndex { get { return m_Data != null ? m_Data.m_BuildIndex : -1; } }
		public bool isLoaded { get { return m_Data != null && m_Data.m_IsLoaded; } }
		public bool IsValid() { return m_Data != null; }

		public GameObject[] GetRootGameObjects()
		{
			return m_Data == null ? new GameObject[0] : m_Data.m_Roots.FindAll(g => g != null).ToArray();
		}
	}

	/// <summary>
	/// Loads and unloads scenes: loading runs the scene's builder on the next frame and then
	/// completes the operation; unloading destroys the root objects the builder made.
	/// </summary>
	public static class SceneManager
	{
		internal sealed class SceneData
		{
			public string m_Name;
			public int m_BuildIndex;
			public Action m_Builder;
			public bool m_IsLoaded;
			public List<GameObject> m_Roots = new List<GameObject>();
		}

		#region Fields
		private static readonly List<SceneData> s_Scenes = new List<SceneData>();
		private static readonly List<Action> s_Pending = new List<Action>();
		private static SceneData s_Active;
		#endregion

		static SceneManager()
		{
			EngineLoop.AfterUpdate += RunPending;
			EngineLoop.Resetting += () =>
			{
				s_Pending.Clear();
				s_Active = null;
				s_Scenes.ForEach(s => { s.m_IsLoaded = false; s.m_Roots.Clear(); });
			};
		}

		/// <summary>
		/// Host-facing: registers a scene by name; its builder makes the scene's objects.
		/// </summary>
		public static void RegisterScene(string aName, Action aBuilder)
		{
			SceneData lScene = Find(aName);
			if (lScene == null)
			{
				lScene = new SceneData { m_Name = aName, m_BuildIndex = s_Scenes.Count };
				s_Scenes.Add(lScene);
			}
			lScene.m_Builder = aBuilder;
		}

		private static SceneData Find(string aName)
		{
			return s_Scenes.Find(s => s.m_Name == aName);
		}

		private static void RunPending()
		{
			Action[] lPending = s_Pending.ToArray();
			s_Pending.Clear();
			foreach (Action lAction in lPending)
			{
				lAction();
			}
		}

		private static List<GameObject> Roots()
		{
			List<GameObject> lRoots = new List<GameObject>();
			foreach (Object lObject in Object.s_Live.Values)
			{
				GameObject lGo = lObject as GameObject;
				if (lGo != null && lGo.transform.parent == null)
				{
					lRoots.Add(lGo);
				}
			}
			return lRoots;
		}

		#region Loading
		public static Scene GetActiveScene()
		{
			return new Scene { m_Data = s_Active };
		}

		public static Scene GetSceneByName(string name)
		{
			return new Scene { m_Data = Find(name) };
		}

		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded)
			{
				return false;
			}
			s_Active = scene.m_Data;
			return true;
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			LoadSceneAsync(sceneName, mode);
		}

		/// <summary>
		/// On the next frame: in Single mode destroys the scene objects (not DontDestroyOnLoad
		/// ones), then runs the builder, keeps the new root objects as the scene's, and completes.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			SceneData lScene = Find(sceneName);
			if (lScene == null)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			AsyncOperation lOperation = new AsyncOperation();
			s_Pending.Add(() =>
			{
				if (mode == LoadSceneMode.Single)
				{
					EngineLoop.DestroySceneObjects();
					s_Scenes.ForEach(s => { s.m_IsLoaded = false; s.m_Roots.Clear(); });
				}
				List<GameObject> lBefore = Roots();
				if (lScene.m_Builder != null)
				{
					lScene.m_Builder();
				}
				lScene.m_Roots = Roots().FindAll(g => !lBefore.Contains(g));
				lScene.m_IsLoaded = true;
				if (mode == LoadSceneMode.Single || s_Active == null)
				{
					s_Active = lScene;
				}
				lOperation.Complete();
			});
			return lOperation;
		}

		/// <summary>
		/// On the next frame: destroys the root objects the scene's builder made, and completes.
		/// </summary>
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			SceneData lScene = Find(sceneName);
			if (lScene == null || !lScene.m_IsLoaded)
			{
				Debug.LogError("Scene to unload is invalid");
				return null;
			}
			AsyncOperation lOperation = new AsyncOperation();
			s_Pending.Add(() =>
			{
				foreach (GameObject lRoot in lScene.m_Roots)
				{
					if (lRoot != null && !lRoot.m_DontDestroyOnLoad)
					{
						Object.DestroyImmediate(lRoot);
					}
				}
				lScene.m_Roots.Clear();
				lScene.m_IsLoaded = false;
				if (s_Active == lScene)
				{
					s_Active = s_Scenes.Find(s => s.m_IsLoaded);
				}
				lOperation.Complete();
			});
			return lOperation;
		}

		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			return UnloadSceneAsync(scene.name);
		}
		#endregion
	}
}
