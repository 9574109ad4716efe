/*
 * Sets up screen handling. Initialize creates the scene manager prefab under the module parent and
 * hands it the SceneMap, when enabled and assigned. OnInitiationCompleted starts ScreenManager,
 * which shows the transition screen.
 */
using UnityEngine;

namespace LorvaTor.ScreenModule
{
	public class ScreenModule : BaseModule
    {
		public bool			UseSceneManager;
        public GameObject   SceneManager;
		public SceneMap		SceneMap;

		protected override void Initialize()
		{
			base.Initialize();
			if (UseSceneManager && SceneManager != null)
			{
				SceneManager sceneManager = Instantiate(SceneManager).GetComponent<SceneManager>();
                sceneManager.transform.SetParent(_ParentObject.transform);
                sceneManager.Initialize(SceneMap);
			}
		}

		public override void OnInitiationCompleted()
		{
			ScreenManager.Instance.Initialize();
		}

		public override string GetModuleDescription()
        {
			return "Manage screens layering, and Scene transitions. ";
        }
    }
}
