using UnityEngine;

/// <summary>
/// Turns the object on only for screens wider than 16:9 and off for all others.
/// </summary>
public class MobileScreenNotchAdaptator : MonoBehaviour
{
    [SerializeField]
    private GameObject ObjectToActivate;
    // 16:9 ratio. Above this we need to modify the canvas
    private const float MAX_MOBILE_SCREEN_RATIO = 1.777f;

    // Start is called before the first frame update
    void Start()
    {
        // Read once in Start; a later rotation or resize does not change the result.
        float targetRatio = (float)Screen.width / (float)Screen.height;
        if (targetRatio > MAX_MOBILE_SCREEN_RATIO)
        {
            ObjectToActivate.SetActive(true);
        }
        else
        {
            ObjectToActivate.SetActive(false);
        }
    }
}
