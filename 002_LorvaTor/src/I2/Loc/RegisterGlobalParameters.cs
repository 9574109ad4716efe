/*
 * Base component that adds itself to LocalizationManager.ParamManagers while enabled and removes
 * itself when disabled. The Contains check keeps one entry per instance, and only a new
 * registration triggers LocalizeAll(true) so texts re-resolve parameters. GetParameterValue
 * returns null here; overrides supply values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public class RegisterGlobalParameters : MonoBehaviour, ILocalizationParamsManager
    {
        #region Variables
        #endregion

        #region Implementation
        public virtual void OnEnable()
        {
            if (!LocalizationManager.ParamManagers.Contains(this))
            {
                LocalizationManager.ParamManagers.Add(this);
                LocalizationManager.LocalizeAll(true);
            }
        }

        public virtual void OnDisable()
        {
            LocalizationManager.ParamManagers.Remove(this);
        }

        public virtual string GetParameterValue(string ParamName)
        {
            return null;
        }


        #endregion
    }
}
