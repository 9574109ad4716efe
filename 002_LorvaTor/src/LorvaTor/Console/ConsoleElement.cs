/*
 * One row of the console's suggestion list, holding a type and, optionally, one of its methods or
 * fields. SetInfo stores these with the owning ConsoleScreen and shows the field, else the method,
 * else the type. A click, or Tab on the highlighted row, passes the stored triple back to the
 * screen. The screen uses HasTypeMethodField to find the row that matches its current selection.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor.Console
{
  using System;
  using System.Reflection;
  
  public class ConsoleElement : MonoBehaviour
  {
    public Text                 Text;
    
    private ConsoleScreen       m_screenParent;
    private Type                m_type;
    private MethodInfo          m_method;
    private FieldInfo           m_field;
    public void SetInfo(ConsoleScreen aParent, Type aType, MethodInfo aMethod, FieldInfo aField)
    {
      this.m_screenParent   = aParent;
      this.m_type           = aType;
      this.m_method         = aMethod;
      this.m_field          = aField;
      
      if (aField != null)
        Text.text = aField.ToString();
      else if (aMethod != null)
        this.Text.text = aMethod.ToString();
      else
        this.Text.text = aType.ToString();
    }
    public void OnClick()
    {
      this.SetParentInfo(true);
    }
    public void SetParentInfo(bool aUpdateSuggestion)
    {
      // True makes the screen rewrite its input text and rebuild its suggestions. False only
      // changes its current selection and its instance list.
      this.m_screenParent.SetText(this.m_type, this.m_method, this.m_field, aUpdateSuggestion);
    }
    public bool HasTypeMethodField(Type aType, MethodInfo aMethod, FieldInfo aField)
    {
      return aType == this.m_type && aMethod == this.m_method && aField == this.m_field;
    }
    
    public void SetTextColorSelected()
    {
      this.Text.color = Color.yellow;
    }
    public void SetTextColorDeselected()
    {
      this.Text.color = Color.black;
    }
  }
}
