/*
 * Builds a text input for one reflected method parameter and turns the typed text back into a
 * value of that parameter's type. Initialize must run before GetValue, because it records the
 * parameter type that GetValue converts to. Initialize also sets the content type and placeholder
 * and labels the field with the parameter name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Reflection;
using TMPro;

public class DebugAutoInputField : BaseAutoElement
{
  [SerializeField]
  private TMP_InputField m_InputField       = null;
  [SerializeField]
  private TextMeshProUGUI m_PlaceHolder     = null;
  [SerializeField]
  private TextMeshProUGUI m_Text     = null;
  
  private Type            m_Type            = null;
  
  public override object GetValue()
  {
    // Empty text yields the type's default, such as 0 for int, rather than a conversion error.
    if (string.IsNullOrEmpty(m_InputField.text))
      return TypeExtension.GetDefault(m_Type);

    // The type's TypeDescriptor converter parses with the invariant culture, so "1.5" reads the
    // same under every locale.
    var converter = System.ComponentModel.TypeDescriptor.GetConverter(m_Type);
    return converter.ConvertFromInvariantString(m_InputField.text);
  }
  public override void Initialize(ParameterInfo aParam)
  {
    this.m_Type = aParam.ParameterType;
    if (m_Type.IsNumericType())
    {
      this.m_PlaceHolder.text = "Enter value...";
      if (m_Type.IsDecimal())
        this.m_InputField.contentType = TMP_InputField.ContentType.DecimalNumber;
      else
        this.m_InputField.contentType = TMP_InputField.ContentType.IntegerNumber;
    }
    else
    {
      this.m_PlaceHolder.text = "Enter text...";
      this.m_InputField.contentType = TMP_InputField.ContentType.Alphanumeric;
    }

    this.m_Text.text = aParam.Name;
  }
}
