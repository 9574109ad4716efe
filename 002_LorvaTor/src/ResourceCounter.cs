/*
 * Shows a caller-supplied string in the assigned TextMeshPro text field.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ResourceCounter : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI Text;

    public void SetText(string aText)
    {
        Text.text = aText;
    }
}
