/*
 * Drives an orthographic camera from InputManager touch events: one finger pans the board through
 * a BoardMovementController, and two fingers pinch the zoom. Listeners are attached in Start, but
 * Update and every handler return early until Initialize has placed the camera, so Initialize must
 * be called once the board centre is known. Touch-down with two fingers sets m_IsZooming. Each
 * touch event then turns the change in finger spread into m_MobileZoomingSpeed, Update feeds that
 * into m_TargetZoom through OnZoom, and orthographicSize eases toward the target.
 */
using UnityEngine;
using LorvaTor;
using LorvaTor.InputModule;



public class CameraController : MonoBehaviour
{
  #region Unity Callbacks

  private void Start()
  {
    if (Camera == null)
    {
      Camera = GetComponent<Camera>();
    }

    m_IsMobile = true;
    AttachListeners();
  }
  
  private void Update()
  {
    //Lock the update until the camera is set
    if (!m_IsInitialized) { return; }

    if (m_IsZooming)
    {
      // Runs every frame while two fingers are down and reapplies the last speed from
      // OnTouchHandler, even on frames with no touch event.
      OnZoom(m_MobileZoomingSpeed * ZoomSpeedMultiplier);
    }

    // Mathf.Lerp clamps its factor to 1. With LerpZoomSpeed 500 at 60 fps (500 × 0.0167 ≈ 8.3),
    // the size reaches m_TargetZoom in a single frame; only factors below 1 give a visible ease.
    Camera.orthographicSize = Mathf.Lerp(Camera.orthographicSize, m_TargetZoom, Time.deltaTime * LerpZoomSpeed);
  }

  void OnDestroy()
  {
    DetachListeners();
  }

  public void Initialize(Vector3 aCenterFocus)
  {
    m_IsInitialized = true;
    transform.position = new Vector3(aCenterFocus.x, 10, aCenterFocus.z);
    Camera.orthographicSize = m_TargetZoom = InitialZoomDistance;
  }

  #endregion

  #region Event Handlers

  void AttachListeners()
  {
    MonoSingleton<InputManager>.Instance.OnTouchTrigger += OnTouchHandler;
    MonoSingleton<InputManager>.Instance.OnTouchDownTrigger += OnTouchDownHandler;
    MonoSingleton<InputManager>.Instance.OnTouchUpTrigger += OnTouchUpHandler;
  }
  void DetachListeners()
  {
    if (MonoSingleton<InputManager>.IsInstantiated)
    {
      MonoSingleton<InputManager>.Instance.OnTouchTrigger -= OnTouchHandler;
      MonoSingleton<InputManager>.Instance.OnTouchDownTrigger -= OnTouchDownHandler;
      MonoSingleton<InputManager>.Instance.OnTouchUpTrigger -= OnTouchUpHandler;
    }
  }

  void OnZoom(float aZoomVelocity)
  {
    // Keeps the target between MaxZoomInDistance (lower bound) and MaxZoomOutDistance (upper
    // bound). With the defaults 15 and 30, a target of 20 plus 15 gives 35 and is held at 30,
    // while 20 minus 15 gives 5 and is raised to 15.
    m_TargetZoom = Mathf.Min(MaxZoomOutDistance, Mathf.Max(MaxZoomInDistance, aZoomVelocity + m_TargetZoom));
  }

  void OnTouchHandler(InputData aInputData)
  {
    //Lock the update until the camera is set
    if (!m_IsInitialized) { return; }

    Debug.Log("OnTouchHandler");

    if (m_IsZooming)
    {
      float beginDist = Vector3.Distance(LastFinger0Position, LastFinger1Position);
      float currentDist = Vector3.Distance(MonoSingleton<InputManager>.Instance.touches[0].CurrentPosition, MonoSingleton<InputManager>.Instance.touches[1].CurrentPosition);
      float deltaDist = Vector3.Distance(MonoSingleton<InputManager>.Instance.touches[0].DeltaPosition, MonoSingleton<InputManager>.Instance.touches[1].DeltaPosition);
      // The sign comes from whether the fingers have spread apart since the last event, and the
      // size from how far apart the two per-frame finger deltas are. Fingers moving by (2,0) and
      // (-2,0) give deltaDist 4, so the speed is +4 or -4.
      bool isZoomIn = currentDist > beginDist;

      m_MobileZoomingSpeed = (isZoomIn ? 1 : -1) * deltaDist;

      Debug.Log("Delta Distance found: " + deltaDist.ToString());
      Debug.Log("Current Distance found: " + currentDist.ToString());

      LastFinger0Position = MonoSingleton<InputManager>.Instance.touches[0].CurrentPosition;
      LastFinger1Position = MonoSingleton<InputManager>.Instance.touches[1].CurrentPosition;

    }
    else if (!aInputData.IsOverUI)
    {
      if (BoardMovementControllerProxy == null)
      {
        BoardMovementControllerProxy = FindObjectOfType<BoardMovementController>();
      }
      if (BoardMovementControllerProxy != null)
      {
        BoardMovementControllerProxy.MoveBoard(-aInputData.DeltaPosition);
      }
    }
  }

  void OnTouchDownHandler(InputData aInputData)
  {
    //Lock the update until the camera is set
    if (!m_IsInitialized) { return; }

    // Counts fingers with Unity's Input.touches but reads positions from InputManager.touches, so
    // both must hold at least two touches here.
    if (Input.touches.Length >= 2)
    {
      m_IsZooming = true;

      LastFinger0Position = MonoSingleton<InputManager>.Instance.touches[0].CurrentPosition;
      LastFinger1Position = MonoSingleton<InputManager>.Instance.touches[1].CurrentPosition;
    }
  }

  void OnTouchUpHandler(InputData aInputData)
  {
    //Lock the update until the camera is set
    if (!m_IsInitialized) { return; }

    // Zooming ends as soon as fewer than two fingers remain; m_MobileZoomingSpeed keeps its value,
    // but Update stops applying it.
    if (m_IsZooming && (Input.touches.Length < 2))
    {
      m_IsZooming = false;
    }
  }

  #endregion

  #region Private Attributes
  [Header("Camera")]
  public Camera Camera;

  private float m_TargetZoom;
  private bool m_IsZooming;
  private float m_MobileZoomingSpeed;

  private bool m_IsInitialized;

  private Vector2 LastFinger0Position;
  private Vector2 LastFinger1Position;
  private BoardMovementController BoardMovementControllerProxy;

  private bool m_IsMobile;

  [Header("Positionning")]
  public float InitialZoomDistance = 30f;
  public float MaxZoomOutDistance = 30f;
  public float MaxZoomInDistance = 15f;

  [Header("Movements")]
  public float LerpZoomSpeed = 500;
  public float ZoomSpeedMultiplier = 5;

  #endregion

}
