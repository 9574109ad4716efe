using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A cheat of the debug screen whose method takes parameters (EDebugType.Auto): one input a
/// parameter, a list to choose from for a [DebugDropdown] parameter and a field to type in for the
/// others, and a button calling the cheat with the values entered.
/// </summary>
public class DebugAutoElement : DebugElement
{
    #region Fields

    [SerializeField]
    private TMPro.TextMeshProUGUI TitleText;
    [SerializeField]
    private Transform ParametersContainer;
    [SerializeField]
    private DebugAutoInputField InputFieldPrefab;
    [SerializeField]
    private DebugAutoDropdown DropdownPrefab;

    private BaseAutoElement[] m_Parameters;

    #endregion

    #region Properties

    public override EDebugType Type
    {
        get { return EDebugType.Auto; }
    }

    #endregion

    #region Methods

    public override void Initialize()
    {
        TitleText.text = DebugAttribute.Title;
        m_Parameters = DebugAttribute.Method.GetParameters().Select(CreateParameter).ToArray();
    }

    private BaseAutoElement CreateParameter(ParameterInfo aParam)
    {
        BaseAutoElement tElement = aParam.IsDefined(typeof(DebugDropdownAttribute), false)
            ? (BaseAutoElement)Instantiate(DropdownPrefab, ParametersContainer)
            : Instantiate(InputFieldPrefab, ParametersContainer);
        tElement.Initialize(aParam);
        return tElement;
    }

    #endregion

    #region Callbacks

    public void OnDebugElementTrigger()
    {
        InvokeMethod(m_Parameters.Select(p => p.GetValue()).ToArray());
    }

    #endregion
}
