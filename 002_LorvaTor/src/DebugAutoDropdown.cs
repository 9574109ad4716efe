using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The input of a [DebugDropdown] parameter of a cheat, labelled with the parameter's name: the
/// choices the named method of the cheat's type gives, shown by their names, one picked.
/// </summary>
public class DebugAutoDropdown : BaseAutoElement
{
    [SerializeField]
    private Dropdown m_Dropdown = null;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_Text = null;

    private List<object> m_Choices;

    public override void Initialize(ParameterInfo aParam)
    {
        DebugDropdownAttribute tDropdown = (DebugDropdownAttribute)aParam.GetCustomAttributes(typeof(DebugDropdownAttribute), false)[0];
        MethodInfo tGetter = aParam.Member.DeclaringType.GetMethod(tDropdown.ListGetterName, DebugScreen.GET_METHODS_FLAGS);
        m_Choices = ((IEnumerable)tGetter.Invoke(null, null)).Cast<object>().ToList();
        m_Dropdown.options = m_Choices.Select(c => new Dropdown.OptionData(c.ToString())).ToList();
        m_Dropdown.value = 0;
        // Labelled with its parameter's name, as the input fields are.
        m_Text.text = aParam.Name;
    }

    public override object GetValue()
    {
        return m_Choices[m_Dropdown.value];
    }
}
