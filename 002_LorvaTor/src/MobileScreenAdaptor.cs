using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MobileScreenAdaptor : MonoBehaviour
{
    [SerializeField]
    private CanvasScaler HUDCanvasScaler;
    // 16:9 ratio. Above this we need to modify the canvas
    private const float MAX_MOBILE_SCREEN_RATIO = 1.777f;
    /// <summary>
    /// Canvas reference height used when the screen is wider than 16:9.
    /// </summary>
    public  float DefaultHeight = 900f;

    // Start is called before the first frame update
    public void Start()
    {
        if (HUDCanvasScaler == null)
        {
            HUDCanvasScaler = GetComponent<CanvasScaler>();
        }

        float targetRatio = (float)Screen.width / (float)Screen.height;
        if (targetRatio > MAX_MOBILE_SCREEN_RATIO)
        {
            // Keeps the height and widens the reference to the screen ratio, e.g. 2.0 gives
            // 1800x900.
            HUDCanvasScaler.referenceResolution = new Vector2(DefaultHeight * targetRatio, DefaultHeight);
        }
    }
}
