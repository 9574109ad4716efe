using System;
using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// Base of the scriptable modules. GlobalInit creates a parent object, and Initialize spawns
    /// the singleton prefab under it.
    /// </summary>
    [Serializable]
    public abstract class BaseModule : ScriptableObject
    {
        #region Initialize variables
        // GameObject reference to the singleton monobehavior
        [HideInInspector] public GameObject SingletonInstance;
        // Module Type name
        public string TypeName;
        // Is this module already initialized?
        public bool HasBeenInitialized { get; private set; }
        // Is this module displayed in Edit Mode?
        public bool IsInEditMode;
        // This module has been changed and we need to save it
        public bool NeedToSaveModule;
        public bool UseInDebugOnly;
        #endregion

        #region Protected Variables
        protected GameObject _ParentObject;
        #endregion

        #region Public Methods
        /// <summary>
        /// The flag and parent are set before Initialize, because overrides use _ParentObject.
        /// Calling this twice makes a second parent object.
        /// </summary>
        public void GlobalInit(Transform aParent)
        {
            HasBeenInitialized = true;
            _ParentObject = new GameObject(TypeName);
            _ParentObject.transform.SetParent(aParent);
            Initialize();
        }

        /// <summary>
        /// Overrides should call base to keep the singleton instantiation. With no prefab assigned,
        /// nothing is spawned.
        /// </summary>
        protected virtual void Initialize()
        {
            if (SingletonInstance != null)
            {
                var lGameObj = Instantiate(SingletonInstance);
                lGameObj.transform.SetParent(_ParentObject.transform);
            }
        }

        public virtual void OnInitiationCompleted()
        {

        }

        /// <summary>
        /// Gets the module description.
        /// </summary>
        /// <returns>The module description.</returns>
        public abstract String GetModuleDescription();
        #endregion
    }
}
