/*
 * In-game reflection console. The user types "Namespace.Type.member", picks from suggestions,
 * selects scene instances and runs a method, or reads or writes a field, on each selected
 * instance. Typing reaches UpdateAll. UpdateAll splits the text, lists matching types, resolves
 * the type with Type.GetType, rebuilds the instance list when the type changes, then lists the
 * matching fields and methods. Rows call back through SetText, AddInstance and RemoveInstance. The
 * game stays paused while the screen exists.
 */
using System;
using LorvaTor.ScreenModule;
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor.Console
{
  using System.Reflection;
  using System.Collections.Generic;
  
  public class ConsoleScreen : BaseScreen
  {
    /// <summary>
    /// An arrow key held longer than 0.5 s starts repeating, moving one row at most every 0.05 s.
    /// </summary>
    private const float HOLD_ARROW_KEY_DURATION   = 0.5f;
    private const float ARROW_KEY_SCROLL_INTERVAL = 0.05f;
    public GameObject           SuggestionPrefab;
    public Transform            SuggestionParent;
    public GameObject           InstancePrefab;
    public Transform            InstanceParent;
    
    public InputField           InputField;
    public ScrollRect           ScrollRect;
    public Text                 OutputText;
    
    public Text                 WholeFunctionText;
    public Image                BtnInstanceColor;
    
    /// <summary>
    /// The current target of execution. SetText leaves at most one of the method and field set.
    /// </summary>
    private Type                m_CurrentType     = null;
    private MethodInfo          m_CurrentMethod   = null;
    private FieldInfo           m_CurrentField    = null;
    
    /// <summary>
    /// Targets of OnExecute. Instance rows add and remove entries here, and UpdateInstanceList
    /// clears it.
    /// </summary>
    private readonly List<UnityEngine.Object> m_SelectedInstance = new List<UnityEngine.Object>();
    
    /// <summary>
    /// Suggestion rows in display order. m_HighlightedElemIndex indexes this list and is -1 before
    /// anything is highlighted.
    /// </summary>
    private readonly List<ConsoleElement>         m_TypeMethodList  = new List<ConsoleElement>();
    private                    int                m_HighlightedElemIndex = -1;
    
    /// <summary>
    /// Only SetText clears m_SelectFirst, so that the row it chose stays highlighted instead of row
    /// 0.
    /// </summary>
    private bool m_SelectFirst          = true;
    /// <summary>
    /// Cleared while SetText writes the input field, so UpdateAll returns early during that write.
    /// </summary>
    private bool m_CanTextChangeUpdate  = true;
    /// <summary>
    /// When set, a type is suggested only if at least one object of it is loaded.
    /// </summary>
    private bool m_InstanceOnly         = false;
    /// <summary>
    /// An empty filter lists every eligible type. A time scale of 0 freezes scaled time until
    /// OnDestroy sets it back to 1.
    /// </summary>
    private void Start()
    {
      this.UpdateTypeSuggestion(string.Empty);
      Time.timeScale = 0;
    }
    private void OnDestroy()
    {
      Time.timeScale = 1;
      base.OnDestroy();
    }
    private void Update()
    {
      BtnInstanceColor.color = m_InstanceOnly ? Color.green : Color.red;
      
      // Tab applies the highlighted row as a click would, which rewrites the input text, and then
      // gives the field focus again.
      if (Input.GetKeyDown(KeyCode.Tab) && m_HighlightedElemIndex >= 0 && m_HighlightedElemIndex < m_TypeMethodList.Count)
      {
        m_TypeMethodList[m_HighlightedElemIndex].OnClick();
        SetInputFieldFocus();
      }
      // The first press moves one row and stamps the time. Held past 0.5 s, the key moves one row
      // every 0.05 s. Unscaled time is used because the time scale is 0.
      if (Input.GetKeyDown(KeyCode.UpArrow))
      {
        IncrementHighlightedElementIndex(-1);
        m_KeyUpArrowDownTime = Time.unscaledTime;
        
        InputField.MoveTextEnd(false);
      }
      if (Input.GetKey(KeyCode.UpArrow) && Time.unscaledTime - m_KeyUpArrowDownTime > HOLD_ARROW_KEY_DURATION && Time.unscaledTime - m_KeyUpArrowLastScrollTime > ARROW_KEY_SCROLL_INTERVAL)
      {
        m_KeyUpArrowLastScrollTime = Time.unscaledTime;
        IncrementHighlightedElementIndex(-1);
      }
      
      if (Input.GetKeyDown(KeyCode.DownArrow))
      {
        IncrementHighlightedElementIndex(+1);
        m_KeyDownArrowDownTime = Time.unscaledTime;
        
        InputField.MoveTextEnd(false);
      }
      if (Input.GetKey(KeyCode.DownArrow) && Time.unscaledTime - m_KeyDownArrowDownTime > HOLD_ARROW_KEY_DURATION && Time.unscaledTime - m_KeyDownArrowLastScrollTime > ARROW_KEY_SCROLL_INTERVAL)
      {
        m_KeyDownArrowLastScrollTime = Time.unscaledTime;
        IncrementHighlightedElementIndex(+1);
      }
      
      if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
      {
        this.OnExecute();
        SetInputFieldFocus();
      }
      
      //Update UI
      this.WholeFunctionText.text = string.Empty;
      if (m_CurrentType != null)
        this.WholeFunctionText.text = m_CurrentType.Name;
      if (m_CurrentMethod != null)
        this.WholeFunctionText.text += "." + m_CurrentMethod;
      if (m_CurrentField != null)
        this.WholeFunctionText.text += "." + m_CurrentField.Name;
    }

    private void SetInputFieldFocus()
    {
      this.InputField.ActivateInputField();
      this.InputField.Select();
      this.InputField.MoveTextEnd(false);
    }

    /// <summary>
    /// A forced update rebuilds the instance list even when the type has not changed.
    /// </summary>
    public void SetInstanceOnly()
    {
      m_InstanceOnly = !m_InstanceOnly;
      
      UpdateAll(true);
    }
    /// <summary>
    /// Called by suggestion rows to make their type and member current. When aUpdateInputField is
    /// set, it writes "Full.Type.Name.member" into the input field. It then runs OnTextChanged
    /// itself, once, with the chosen row kept highlighted.
    /// </summary>
    public void SetText(Type aType, MethodInfo aMethod, FieldInfo aFieldInfo, bool aUpdateInputField)
    {
      this.m_CurrentType = aType;
      // Type.ToString gives the full name with its namespace, which is the form Type.GetType
      // accepts in UpdateAll. A type-only choice leaves a trailing dot, so the member filter is
      // empty and lists every member.
      string myString   = aType.ToString() + ".";

      WholeFunctionText.text = string.Empty;
      if (aMethod != null)
      {
        this.m_CurrentField = null;
        this.m_CurrentMethod = aMethod;

        myString += aMethod.Name;
      }
      else if (aFieldInfo != null)
      {
        this.m_CurrentMethod = null;
        this.m_CurrentField = aFieldInfo;
        
        myString += aFieldInfo.Name;
      }
      else
      {
        this.m_CurrentMethod = null;
        this.m_CurrentField = null;
      }

      if (aUpdateInputField)
      {
        this.m_CanTextChangeUpdate = false;
        this.InputField.text = myString;
        this.m_CanTextChangeUpdate = true;
        
        this.m_SelectFirst = false;
        this.OnTextChanged();
        this.m_SelectFirst = true;
      }

      // Resets the selected instances, and the first object found is selected again.
      this.UpdateInstanceList();
    }
    public void AddInstance(UnityEngine.Object aInstance)
    {
      this.m_SelectedInstance.Add(aInstance);
    }
    public void RemoveInstance(UnityEngine.Object aInstance)
    {
      this.m_SelectedInstance.Remove(aInstance);
    }
    public void OnTextChanged()
    {
      UpdateAll(false);
    }
    /// <summary>
    /// aForceUpdate rebuilds the instance list even when the resolved type is unchanged.
    /// </summary>
    public void UpdateAll(bool aForceUpdate)
    {
      if (this.m_CanTextChangeUpdate == false)
        return;

      this.OutputText.text  = string.Empty;
      // Text before the last dot ahead of any '(' or '=' is looked up as a type. Text after it
      // filters the member suggestions.
      string myText         = this.InputField.text;
      // Example: "LorvaTor.Console.ConsoleTest.SetText(a.b)" stops at '(' and splits at the last
      // dot before it, giving "LorvaTor.Console.ConsoleTest" and "SetText(a.b)". Text with no dot
      // gives one part, so only types are suggested.
      int memberEnd         = myText.IndexOfAny(new[] { '(', '=' });
      int typeEnd           = myText.Substring(0, memberEnd < 0 ? myText.Length : memberEnd).LastIndexOf('.');
      string[] splits       = typeEnd < 0 ? new[] { myText } : new[] { myText.Substring(0, typeEnd), myText.Substring(typeEnd + 1) };
      string myType         = splits[0];
      
      this.UpdateTypeSuggestion(myType);


      //UpdateInstanceList
      Type previousType     = this.m_CurrentType;
      // Without an assembly name, Type.GetType looks only in the calling assembly and mscorlib,
      // and returns null for partial names.
      this.m_CurrentType    =  Type.GetType(myType);
      bool needInstanceUpdate = previousType != this.m_CurrentType;
      if (needInstanceUpdate || aForceUpdate)
        this.ClearList(this.InstanceParent);

      if (this.m_CurrentType == null || splits.Length <= 1)
        return;
      
      if (needInstanceUpdate || aForceUpdate)
        UpdateInstanceList();
      
      // This replaces the type suggestions built above, because both use SuggestionParent and
      // m_TypeMethodList.
      this.UpdateMethodSuggestion(splits[1]);
    }
    public void OnExecute()
    {
      try
      {
        if (this.m_CurrentMethod != null)
        {
          // Example: "X.SetRectPos(1,2,3,4)" splits into "X.SetRectPos", "1", "2", "3", "4" and
          // "". Parameter n takes part n, converted with Convert.ChangeType. Any failure, such as
          // too few parts, replaces the whole output with the exception text.
          string[] splits = this.InputField.text.Split('(', ')', ',');
          var param = this.m_CurrentMethod.GetParameters();
          List<object> paramConverted = new List<object>();
          int i = 1;
          foreach (var o in param)
          {
            paramConverted.Add(Convert.ChangeType(splits[i], o.ParameterType));
            i++;
          }

          // Runs once per selected instance, so nothing runs when none is selected. The binding
          // flags reach private and static methods, and a static method ignores its target.
          for (int j = 0; j < this.m_SelectedInstance.Count; j++)
          {
            object result = this.m_CurrentType.InvokeMember(this.m_CurrentMethod.Name,
              BindingFlags.InvokeMethod | BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
              null, this.m_SelectedInstance[j], paramConverted.ToArray());
            if (result != null)
              this.OutputText.text += this.m_SelectedInstance[j].name + " : " + result + "\n";
            else
              this.OutputText.text += this.m_SelectedInstance[j].name + " : Execution Successfull\n";
          }
        }
        else if (this.m_CurrentField != null)
        {
          // With no '=', each instance's value is read. Otherwise the text after the first '=' is
          // converted to the field type and written.
          string[] splits = this.InputField.text.Split('=');
          
          for (int j = 0; j < this.m_SelectedInstance.Count; j++)
          {
            //Get
            if (splits.Length <= 1)
              this.OutputText.text += this.m_SelectedInstance[j].name + " : " + this.m_CurrentField.GetValue(this.m_SelectedInstance[j]) + "\n";
            //Set
            else
            {
              this.m_CurrentField.SetValue(this.m_SelectedInstance[j], Convert.ChangeType(splits[1], this.m_CurrentField.FieldType), BindingFlags.InvokeMethod | BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, System.Globalization.CultureInfo.CurrentCulture);
              this.OutputText.text += this.m_SelectedInstance[j].name + " : Execution Successfull\n";
            }
          }          
        }
      }
      catch (Exception e) { this.OutputText.text = e.ToString(); }
    }

    /// <summary>
    /// Suggests every type in this assembly whose full name contains the filter, ignoring case, and
    /// that derives from UnityEngine.Object. The list scrolls back to its top offset of -75.
    /// </summary>
    private void UpdateTypeSuggestion(string aType)
    {
      this.m_TypeMethodList.Clear();
      ClearList(this.SuggestionParent);
      
      Assembly asm = Assembly.GetExecutingAssembly();
      foreach (Type type in asm.GetTypes())
      {
        if (!type.ToString().ToLower().Contains(aType.ToLower()))
          continue;
        if (!type.IsSubclassOf(typeof(UnityEngine.Object)))
          continue;
        if (this.m_InstanceOnly && UnityEngine.Object.FindObjectsOfType(type).Length == 0)
          continue;
        
        
        var obj = Instantiate(this.SuggestionPrefab);
        obj.transform.SetParentToLocalZero(this.SuggestionParent);
        
        ConsoleElement element = obj.GetComponent<ConsoleElement>();
        element.SetInfo(this, type, null, null );
        
        this.m_TypeMethodList.Add(element);
      }
      
      // This may make the first row the current selection, which also rebuilds the instance list.
      this.UpdateSelectedSuggestion();

      SuggestionParent.GetComponent<RectTransform>().anchoredPosition3D
        = new Vector3(0f, -75f, 0f);
    }
    /// <summary>
    /// Rebuilds one row per loaded object of the current type after clearing the selection. Index 0
    /// is created selected, so the first object becomes the default target.
    /// </summary>
    private void UpdateInstanceList()
    {
      this.ClearList(this.InstanceParent);
      this.m_SelectedInstance.Clear();
      
      UnityEngine.Object[] objects = UnityEngine.Object.FindObjectsOfType(this.m_CurrentType);
      for (int i = 0; i < objects.Length; i++)
      {
        GameObject go = Instantiate(this.InstancePrefab);
        go.transform.SetParentToLocalZero(this.InstanceParent);
        
        ConsoleInstanceElement element = go.GetComponent<ConsoleInstanceElement>();

        element.SetInfo(this, objects[i], i == 0);
      }
    }
    /// <summary>
    /// Fields are listed before methods. Each is kept if its ToString, such as "System.String text"
    /// or "Void SetText(System.String)", contains the filter, ignoring case. Inherited non-private
    /// members and property accessors are included.
    /// </summary>
    private void UpdateMethodSuggestion(string aString)
    {
      this.m_TypeMethodList.Clear();
      this.ClearList(this.SuggestionParent);
      
      var fields = this.m_CurrentType.GetFields(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
      for (int i = 0; i < fields.Length; i++)
      {
        string field = fields[i].ToString();
        if (!field.ToLower().Contains(aString.ToLower()))
          continue;

        var go = Instantiate(this.SuggestionPrefab);
        go.transform.SetParentToLocalZero(this.SuggestionParent);
        
        ConsoleElement element = go.GetComponent<ConsoleElement>();
        element.SetInfo(this, this.m_CurrentType, null, fields[i]);
        
        this.m_TypeMethodList.Add(element);
      }
      
      
      var method = this.m_CurrentType.GetMethods(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
      for (int i = 0; i < method.Length; i++)
      {
        string methodString = method[i].ToString();
        if (!methodString.ToLower().Contains(aString.ToLower()))
          continue;

        var go = Instantiate(this.SuggestionPrefab);
        go.transform.SetParentToLocalZero(this.SuggestionParent);
        
        ConsoleElement element = go.GetComponent<ConsoleElement>();
        element.SetInfo(this, this.m_CurrentType, method[i], null);
        
        this.m_TypeMethodList.Add(element);
      }
      
      this.UpdateSelectedSuggestion();

      SuggestionParent.GetComponent<RectTransform>().anchoredPosition3D
        = new Vector3(0f, -75f, 0f);
    }
    /// <summary>
    /// Highlights the row that matches the current selection when m_SelectFirst is false.
    /// Otherwise, or when no row matches, it applies row 0 as the selection. Earlier rows were
    /// destroyed, so nothing is deselected.
    /// </summary>
    private void UpdateSelectedSuggestion()
    {
      bool found = false;
      if (!m_SelectFirst)
      {
        for (var index = 0; index < this.m_TypeMethodList.Count; index++)
        {
          if (!this.m_TypeMethodList[index].HasTypeMethodField(this.m_CurrentType, m_CurrentMethod, m_CurrentField))
            continue;

          found = true;
          SetHighlightedElementIndex(index, false);
          break;
        }
      }

      if (!found && this.m_TypeMethodList.Count > 0)
      {
        this.m_TypeMethodList[0].SetParentInfo(false);
        SetHighlightedElementIndex(0, false);
      }
    }
    /// <summary>
    /// Iterates backward because DestroyImmediate removes each child at once, which shifts the
    /// index of every later child.
    /// </summary>
    private void ClearList(Transform aParent)
    {
      var childCount = aParent.transform.childCount;
      for (int i = childCount - 1; i >= 0; i--)
        DestroyImmediate(aParent.transform.GetChild(i).gameObject);
    }
    /// <summary>
    /// The index is clamped to the list. The scroll offset grows by 83 per row past index 6, so
    /// index 9 gives -75 + 3 × 83 = 174.
    /// </summary>
    private void SetHighlightedElementIndex(int aIndex, bool aDeselectPrevious)
    {
      if (this.m_TypeMethodList.Count == 0)
        return;
      
      if (m_HighlightedElemIndex != -1 && aDeselectPrevious && m_HighlightedElemIndex < this.m_TypeMethodList.Count)
        this.m_TypeMethodList[m_HighlightedElemIndex].SetTextColorDeselected();
      
      this.m_HighlightedElemIndex = Mathf.Clamp(aIndex, 0, this.m_TypeMethodList.Count - 1);
      this.m_TypeMethodList[this.m_HighlightedElemIndex].SetTextColorSelected();
      
      //Update the suggestion position      
      SuggestionParent.GetComponent<RectTransform>().anchoredPosition3D
        = new Vector3(0f, -75f, 0f) + new Vector3(0f, +(83f), 0f) * Mathf.Max(0, aIndex - 6);
    }
    /// <summary>
    /// From the initial -1, +1 highlights row 0.
    /// </summary>
    private void IncrementHighlightedElementIndex(int aIncrement)
    {
      this.SetHighlightedElementIndex(this.m_HighlightedElemIndex + aIncrement, true);
    }
    /// <summary>
    /// Arrow-key timestamps, in unscaled time.
    /// </summary>
    private float m_KeyUpArrowDownTime              = 0f;
    private float m_KeyDownArrowDownTime            = 0f;
    private float m_KeyUpArrowLastScrollTime        = 0f;
    private float m_KeyDownArrowLastScrollTime      = 0f;
  }
}
