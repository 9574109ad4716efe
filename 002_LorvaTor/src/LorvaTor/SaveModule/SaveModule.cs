/*
 * A module whose initialization runs the base module setup, then initializes the SaveManager
 * singleton and passes it the UseEncryption value set in the inspector.
 */
using UnityEngine;

namespace LorvaTor.SaveModule
{
    public class SaveModule : BaseModule
    {
        public bool UseEncryption = false;  

        protected override void Initialize()
        {
            base.Initialize();

            MonoSingleton<SaveManager>.Instance.Initialize();
            MonoSingleton<SaveManager>.Instance.SetEncryptionUse(UseEncryption);
        }
        public override string GetModuleDescription()
        {
            return "Handles everything regarding serialization on device and PC. Allows creation of custom serializable classes. ";
        }
    }
}
