/*
 * Base class for a condition a tutorial step waits on. Init clears IsSatisfied and then lets the
 * subclass subscribe in Initialize; subclasses set IsSatisfied when their condition occurs, and
 * Cease must undo the subscriptions.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
    [Serializable]
    public abstract class TutorialDependency : ScriptableObject, IDrawableScriptableObject
    {
        public delegate void OnDependencySatisfied();

        public bool IsSatisfied { get; protected set; }

        public abstract void Cease();

        public virtual bool Verify()
        {
            return IsSatisfied;
        }

        protected virtual void Initialize()
        {
        }

        public void Init()
        {
            IsSatisfied = false;
            Initialize();
        }
    }
}
