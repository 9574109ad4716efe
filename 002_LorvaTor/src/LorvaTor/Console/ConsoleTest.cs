/*
 * Draws a label with IMGUI every frame from Pos, text and style. Its mix of public, private,
 * static and parameterless members, plus an iterator, each change or return that text, style or
 * position.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor.Console
{
  using System.Collections;
  
  public class ConsoleTest : MonoBehaviour
  {
    public Rect Pos;
    public GUIStyle style;

    public string text;
    
    void OnGUI()
    {
      GUI.Label( Pos, this.text, this.style );
    }
    private void SetText(string aText)
    {
      this.text = aText;
    }
    private void SetFontSize(int aFontSize)
    {
      this.style.fontSize = aFontSize;
    }
    public void SetText()
    {
      this.SetText("Patate");
    }
    
    //No a setter
    private static string GetText() { return "Bob"; }

    private void SetRectPos(float x, float y, float width, float height)
    {
      this.Pos = new Rect(x, y, width, height);
    }

    /// <summary>
    /// The body runs only when started as a coroutine. Calling the method directly just returns the
    /// iterator, without setting any text.
    /// </summary>
    private IEnumerator ChangeText()
    {
      this.text = "1";
      yield return new WaitForEndOfFrame();
      this.text = "2";
    }
  }
}
