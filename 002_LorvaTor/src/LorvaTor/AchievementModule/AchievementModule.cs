/*
 * Module wrapper that creates the achievement manager and forwards the initiation-completed step
 * to it. Initialize instantiates a copy of SingletonInstance, when set, under _ParentObject;
 * OnInitiationCompleted then fills missing progression entries through
 * AchievementManager.Instance.
 */
using System;
using UnityEngine;


namespace LorvaTor.AchievementModule
{
    public class AchievementModule : BaseModule
    {
        AchievementManager AchievementManagerInstance;

        protected override void Initialize()
        {
            if (SingletonInstance != null)
            {
                AchievementManagerInstance = UnityEngine.Object.Instantiate(SingletonInstance).GetComponent<AchievementManager>();
                AchievementManagerInstance.transform.SetParent(_ParentObject.transform);
            }
        }

		public override void OnInitiationCompleted()
        {
			AchievementManager.Instance.OnInitiationCompleted();
		}

		public override string GetModuleDescription()
        {
			return "Contains everything to access achivements and deploy them for all platforms";
		}
	}
}
