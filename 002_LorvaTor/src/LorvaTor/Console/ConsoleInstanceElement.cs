/*
 * One row of the console's instance list, which toggles whether a scene object is a target for
 * execution. The text color holds the selection state. OnClick flips the color and adds the object
 * to, or removes it from, the screen's selected list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor.Console
{
  using System;
  
  public class ConsoleInstanceElement : MonoBehaviour
  {
    public Text                 Text;
    
    private ConsoleScreen       m_screenParent;
    private UnityEngine.Object         m_instance;
    
    
    public void SetInfo(ConsoleScreen aParent, UnityEngine.Object aInstance, bool aSelected)
    {
      this.m_screenParent   = aParent;
      this.Text.text        = aInstance.name;
      this.m_instance       = aInstance;
      
      // A selected row goes through OnClick so that the object is also added to the screen's list.
      if (aSelected)
        OnClick();
      else
        this.Text.color = Color.black;
    }
    
    public void OnClick()
    {
      // Any color other than yellow counts as unselected.
      bool isToSelect = Text.color != Color.yellow;
      
      if (isToSelect)
      {
        this.Text.color = Color.yellow;
        this.m_screenParent.AddInstance(this.m_instance);
      }
      else
      {
        this.Text.color = Color.black;
        this.m_screenParent.RemoveInstance(this.m_instance);
      }
    }
  }
}
