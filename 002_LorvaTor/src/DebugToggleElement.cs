/*
 * UI row for a toggle cheat. It shows the cheat's title, keeps the toggle in step with the cheat's
 * getter method or with the value last stored on the attribute, and passes each change to the
 * cheat method.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public class DebugToggleElement : DebugElement
{
    #region Fields

    [SerializeField]
    private TMPro.TextMeshProUGUI TitleText;
    [SerializeField]
    private Toggle Toggle;

    #endregion


    #region Properties

    public override EDebugType Type
    {
        get { return EDebugType.Toggle; }
    }

    #endregion


    #region Methods

    public override void Initialize()
    {
        TitleText.text = DebugAttribute.Title;

        // Calling OnEnable sets the toggle once the attribute is known; Unity calls it again
        // whenever the row is reactivated, as when its category is shown again.
        OnEnable();
    }

    private void OnEnable()
    {
        Toggle.isOn = GetToggleValue();
    }

    private bool GetToggleValue()
    {
        if (DebugAttribute == null)
        {
            return false;
        }

        if (!string.IsNullOrEmpty(DebugAttribute.ToggleValueFunctionGetter))
        {
            // The getter is found by name among the public methods of the cheat's declaring type,
            // and an instance getter runs on a scene object of that type. Its result is cached in
            // DefaultToggleValue, which is returned unchanged when no getter or object is found.
            List<MethodInfo> tMethodInfos = DebugAttribute.Type.GetMethods().ToList();

            MethodInfo tMethodInfo = tMethodInfos.Find(mi => mi.Name == DebugAttribute.ToggleValueFunctionGetter);

            if (tMethodInfo != null)
            {
                if (tMethodInfo.IsStatic)
                {
                    DebugAttribute.DefaultToggleValue = (bool)tMethodInfo.Invoke(null, null);
                }
                else
                {
                    object tTarget = Convert.ChangeType(FindObjectOfType(DebugAttribute.Type), DebugAttribute.Type);
                    if (tTarget != null)
                    {
                        DebugAttribute.DefaultToggleValue = (bool)tMethodInfo.Invoke(tTarget, null);
                    }
                }
            }
        }

        return DebugAttribute.DefaultToggleValue;
    }

    #endregion

    #region Callbacks

    public void OnToggleChanged(bool value)
    {
        if (DebugAttribute == null)
        {
            return;
        }

        DebugAttribute.DefaultToggleValue = value;

        InvokeMethod(new object[] { value });
    }

    #endregion
}
