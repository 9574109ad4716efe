using UnityEngine;
using UnityEngine.UI;

//! use this to drag alpha-hit-test-minimum-threshold
[RequireComponent(typeof(Image))]
public class RaycastImageAlphaThreshold:MonoBehaviour
{
    /// <summary>
    /// Hits on pixels with alpha below this value are ignored; for example, 0.5 ignores
    /// half-transparent pixels.
    /// </summary>
    public float AlphaMaskThreshold;

    private Image _image;
	
    /// <summary>
    /// start function.
    /// </summary>
    private void Start ()
    {
        _image = GetComponent<Image>();
        // Applied once in Start; later changes to the field are not picked up.
        _image.alphaHitTestMinimumThreshold = AlphaMaskThreshold;
    }
}
