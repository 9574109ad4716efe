/*
 * Abstract base for debug UI elements driven by a DebugAttribute. SetAttribute stores the
 * attribute and then calls the subclass's Initialize, so the attribute is already set there.
 * CanActivate and InvokeMethod each call a reflected method, either statically or on an object of
 * the declaring type found with FindObjectOfType.
 */
using UnityEngine;

public abstract class DebugElement : MonoBehaviour
{
  public abstract EDebugType Type { get; }
  public abstract void Initialize();
  protected DebugAttribute DebugAttribute { get; private set; }

  public void SetAttribute(DebugAttribute aAttribute)
  {
    this.DebugAttribute = aAttribute;
    Initialize();
  }
  
  public bool CanActivate()
  {
    if (this.DebugAttribute.Validate != null)
    {
      if (this.DebugAttribute.Validate.Method.IsStatic)
        return (bool)this.DebugAttribute.Validate.Method.Invoke(null, null);

      var instance = System.Convert.ChangeType (FindObjectOfType(this.DebugAttribute.Validate.Type), this.DebugAttribute.Validate.Type);
      if (instance != null)
        return (bool)this.DebugAttribute.Validate.Method.Invoke(instance, null);
    }

    // Reached when there is no Validate method, or when the lookup finds no object.
    return true;
  }
  protected virtual void InvokeMethod(object[] aParams)
  {
    if (this.DebugAttribute == null)
      return;

    if (this.DebugAttribute.Method.IsStatic)
      this.DebugAttribute.Method.Invoke(null, aParams);
    else
    {
      // With no object of the type loaded, the call is skipped without any error.
      Object instance = FindObjectOfType(this.DebugAttribute.Type);
      if (instance != null)
        this.DebugAttribute.Method.Invoke(instance, aParams);
    }
  }
}
