using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Simple script to colorize an image.
/// </summary>
public class ChangeImageColor : MonoBehaviour
{
    [SerializeField] private Color m_Color;
    [SerializeField] private Image m_UIImage;
    
    /// <summary>
    /// Apply the color to the image.
    /// </summary>
    public void ApplyChange()
    {
        // Overwrites the image colour, including its alpha.
        m_UIImage.color = m_Color;
    }
}
