using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The canvas scaler won't be able to display two panels for the board and the player hand when the device has a wide resolution.
/// This scripts allow to modify its ratio when this issue occurs.
/// Only need to be attach to the main PlayArea in the scene since its canvas is the only one requiring this modification.
/// </summary>
[RequireComponent(typeof(CanvasScaler))]
public class CanvasScalerAdaptor : MonoBehaviour
{
    /// <summary>
    /// Width divided by height; for example 2340x1080 gives 2.17, which is above 1.8.
    /// </summary>
    [SerializeField, Tooltip("Threshold before modifying the canvas scaler")] public float AspectRatioThreshold = 1.8f;
    /// <summary>
    /// With 2.17 and a multiplier of 0.4, matchWidthOrHeight becomes about 0.87.
    /// </summary>
    [SerializeField, Tooltip("If the current resolution is wider than Aspect Ratio Threshold, set the canvas scaler ratio by a fraction (this value) of the current ratio")] public float AdjustAspectRatioMultiplier;

    private CanvasScaler canvasScaler;

    /// <summary>
    /// Evaluated only once, so later resolution or orientation changes are not applied.
    /// </summary>
    private void Awake()
    {
        canvasScaler = GetComponent<CanvasScaler>();

        AdjustCanvasAspectRatio();
    }
    /// <summary>
    /// Verifiy current resolution with AspectRatioThreshold then set the canvas scaler accordingly.
    /// </summary>
    private void AdjustCanvasAspectRatio()
    {
        float aspectRatio = (float)Screen.width / (float)Screen.height;
        // At or below the threshold the scaler matches width only.
        canvasScaler.matchWidthOrHeight = aspectRatio > AspectRatioThreshold ? aspectRatio * AdjustAspectRatioMultiplier : 0f;
    }
}
