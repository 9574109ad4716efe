/*
 * Drives the board camera from touch input. Dragging one finger off the UI pans a target
 * transform, and a two-finger pinch that starts off the UI zooms it. Input moves only _camTarget,
 * and each frame Update eases the real camera toward it. The touch-down handler sets the pinch
 * flag, CheckIfMobileZooming clears it once fewer than two touches remain, and LateUpdate turns
 * the change in finger spread into ZoomIn or ZoomOut calls. CompleteZoomOut and MoveToSequence run
 * DOTween sequences, and LateUpdate zooming is held off until those sequences finish.
 */
using System;
using DG.Tweening;
using LorvaTor;
using LorvaTor.InputModule;
using UnityEngine;

public class PerspectiveCameraController : MonoBehaviour
{
    [Header("Camera")]
    public Camera _camera;
    public Transform _camTarget;
    public Camera _orthoCamera;
    public Vector3 ZoomOutPosition;
    public Transform Planet;

    /// <summary>
    /// True from a two-finger touch-down outside the UI until fewer than two touches remain.
    /// </summary>
    private bool m_IsZooming;
    private bool m_IsZoomLocked;
    /// <summary>
    /// Set while a CompleteZoomOut or MoveToSequence tween runs. LateUpdate skips zooming while it
    /// is set.
    /// </summary>
    private bool m_ZoomAnimationOngoing;
    private Rect m_ScreenRect;
    /// <summary>
    /// Change in finger spread since the last frame, scaled to screen width. For example, on a 1000
    /// px wide screen a spread that grows by 20 px gives 20/1000*50 = 1.0.
    /// </summary>
    private float m_MobileZoomingSpeed;
    private Vector2 LastFinger0Position;
    private Vector2 LastFinger1Position;

    private Quaternion m_targetRot;

    private const int MAX_ZOOM_SPEED = 5;
    /// <summary>
    /// Orthographic size captured in Start. Pinching clamps the size to the range 0.1 up to this
    /// value, and scripted moves reset the size to it.
    /// </summary>
    private float orthographicSizeBase;
    private const float RATIO_MULTIPLIER = 1.5f;
    private const float ZOOM_SPEED_MULTIPLIER = 4.0f;
    private const float ZOOM_IMPACT = 12.0f;

    [Header("Positioning")]
    public float MovementSpeed = 250f;
    public int MaxMovementX = 50;
    public int MaxMovementY = 30;

    [Header("Zoom")]
    public float ZoomSpeedMultiplier = 10f;
    public float ZoomAcceleration = 5f;
    public float MaxZoomOutDistance = 300f;
    public float MaxZoomInDistance = 200f;
    public float RayDistance = 200f;

    [Header("Rotation Controls")]
    public float XAngleMin = -5f;
    public float XAngleMax = 5f;
    public float YAngleMin = -5f;
    public float YAngleMax = 5f;
    public float RotationSpeed = 1f;

    /// <summary>
    /// Touch positions from the previous frame, where null means no sample. A non-null second slot
    /// means the previous frame tracked a pinch.
    /// </summary>
    private Vector2?[] oldTouchPositions = { null, null };
    private Vector2 oldTouchVector;
    private float oldTouchDistance;
    
    private void Start()
    {
        AttachListeners();
        MonoSingleton<GameManager>.Instance.Game.CameraController = this;
        // Captured once at start, so later resolution changes do not update it.
        m_ScreenRect = new Rect(0f, 0f, Screen.width, Screen.height);
        orthographicSizeBase = _orthoCamera.orthographicSize;
    }

    private void OnDestroy()
    {
        // IsInstantiated is checked first so that nothing is read from a manager that is already
        // gone.
        if (MonoSingleton<GameManager>.IsInstantiated && MonoSingleton<GameManager>.Instance.Game != null)
        {
            MonoSingleton<GameManager>.Instance.Game.CameraController = null;
        }

        DetachListeners();
    }

    private void AttachListeners()
    {
        MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.OnTouchDownTrigger += OnTouchDownHandler;
    }

    private void DetachListeners()
    {
        if (MonoSingleton<LorvaTor.InputModule.InputManager>.IsInstantiated)
        {
            MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.OnTouchDownTrigger -= OnTouchDownHandler;
        }
    }
    
    private void Update()
    {
        // Camera following stops entirely while there is no game or HUD, or while an overlay is
        // open.
        if (MonoSingleton<GameManager>.Instance.Game == null || MonoSingleton<GameManager>.Instance.Game.HUD == null || MonoSingleton<GameManager>.Instance.Game.HUD.IsOverlayEnabled())
        {
            return;
        }
        
        // Panning and pinching move only _camTarget. The lerps below then pull the camera toward
        // it.
        ManagePlanetMovement();
        
        CheckIfMobileZooming();
        
        Vector3 positionNew = new Vector3(_camTarget.localPosition.x, _camTarget.localPosition.y,
            _camTarget.localPosition.z);

        // Ratio of target depth to maximum zoom-out. For example, z 240 with a maximum of 300
        // gives 0.8, which is above 0.75, so the rate is divided by 1.5. With ZoomAcceleration 5
        // and deltaTime 0.016 the lerp factor is about 0.043. A depth of zero or less gives a
        // factor that Lerp clamps to no movement.
        float distanceLerpValue = _camTarget.transform.localPosition.z / MaxZoomOutDistance;

        if (distanceLerpValue > 0.75f)
        {
            _camera.transform.localPosition = Vector3.Lerp(_camera.transform.localPosition,
                positionNew, Time.deltaTime * ZoomAcceleration / RATIO_MULTIPLIER * distanceLerpValue);
        }
        else
        {
            _camera.transform.localPosition = Vector3.Lerp(_camera.transform.localPosition,
                positionNew, Time.deltaTime * ZoomAcceleration * distanceLerpValue);
        }

        // Second pass that pulls only depth toward the target, at ZoomAcceleration*1.5*deltaTime
        // regardless of depth. This lets z settle even when the first factor is small.
        Vector3 positionTemp = new Vector3(_camera.transform.localPosition.x,
            _camera.transform.localPosition.y,
            _camTarget.localPosition.z);

        _camera.transform.localPosition = Vector3.Lerp(_camera.transform.localPosition,
            positionTemp, Time.deltaTime * ZoomAcceleration * RATIO_MULTIPLIER);
    }
    
    private void CheckIfMobileZooming()
    {
        if (m_IsZooming == true && Input.touches.Length < 2)
        {
            // Ending the pinch zeroes the stored finger positions, ready for the next one.
            m_IsZooming = false;
            LastFinger0Position = Vector2.zero;
            LastFinger1Position = Vector2.zero;
        }

        if (m_IsZooming == true)
        {
            if (Vector2.Distance(LastFinger0Position, Vector2.zero) == 0f &&
                Vector2.Distance(LastFinger0Position, Vector2.zero) == 0f)
            {
                m_MobileZoomingSpeed = 0f;
            }
            else
            {
                // Finger spread last frame compared with now. A positive difference means the
                // fingers moved apart.
                var speed1 = Vector3.Distance(LastFinger0Position, LastFinger1Position);
                var speed2 = Vector3.Distance(MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.touches[0].CurrentPosition, MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.touches[1].CurrentPosition);
                m_MobileZoomingSpeed = speed2 - speed1;
                m_MobileZoomingSpeed = m_MobileZoomingSpeed / Screen.width * 50.0f;
            }
            // Stored for the next frame's comparison. The touch-down handler sets these values
            // first.
            LastFinger0Position = MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.touches[0].CurrentPosition;
            LastFinger1Position = MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.touches[1].CurrentPosition;
        }
    }

    /// <summary>
    /// While locked, pinch zoom is ignored in both ManagePlanetMovement and MobileLateUpdate.
    /// Single-finger panning still works.
    /// </summary>
    public void LockZoom(bool aLock)
    {
        m_IsZoomLocked = aLock;
    }
    
    private float ClampAngle(float angle, float min, float max)
    {
        if (angle > 180f)
        {
            angle = Mathf.Clamp(angle, 360 + min, 360 + 10f);
        }
        else
        {
            angle = Mathf.Clamp(angle, -10f, max);
        }

        return angle;
    }
    
    private void LateUpdate()
    {
        // Zoom input is ignored while a scripted tween runs, and also in the same cases where
        // Update returns early.
        if (m_ZoomAnimationOngoing == true ||
            MonoSingleton<GameManager>.Instance.Game == null ||
            MonoSingleton<GameManager>.Instance.Game.HUD == null ||
            MonoSingleton<GameManager>.Instance.Game.HUD.IsOverlayEnabled())
        {
            return;
        }
        
        MobileLateUpdate();
    }

    private void MobileLateUpdate()
    {
        if (m_IsZoomLocked == false)
        {
            if (m_IsZooming == true)
            {
                // A speed between -5 and 0 zooms out at half its size; for example, -2 gives
                // ZoomOut(1). Any other value goes to ZoomIn at speed*4 toward the midpoint of the
                // two touches' start positions; for example, 1.5 gives ZoomIn(6, midpoint). Zero
                // or faster closing yields a factor of zero or less, which Lerp clamps to no
                // movement.
                if (m_MobileZoomingSpeed < 0f && m_MobileZoomingSpeed > -MAX_ZOOM_SPEED)
                {
                    ZoomOut(-m_MobileZoomingSpeed / 2);
                }
                else
                {
                    ZoomIn(m_MobileZoomingSpeed * ZOOM_SPEED_MULTIPLIER,
                        (MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.touches[0].StartPosition + MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.touches[1].StartPosition) / 2f);
                }
            }
        }
    }
    
    private void PCLateUpdate()
    {
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (m_ScreenRect.Contains(Input.mousePosition) == false)
        {
            return;
        }

        if (scroll != 0.0f && m_IsZoomLocked == false &&
            MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.IsOverUI(-1) == false)
        {
            if (scroll < 0f)
            {
                if (_camera.transform.localPosition.z < MaxZoomOutDistance)
                    ZoomOut(0.5f);
            }

            if (scroll > 0f)
            {
                if (_camera.transform.localPosition.z > MaxZoomInDistance)
                    ZoomIn(RATIO_MULTIPLIER, Input.mousePosition);
            }
        }
        else
        {
            if (MonoSingleton<ApplicationManager>.Instance.Configuration.Settings.DoEnablePlanetShift)
            {
                HandlePlanetRotation();
            }
        }
    }

    private void OnDisablePlanetShift(bool aValue)
    {
        if (aValue && Planet != null)
        {
            Planet.localRotation = Quaternion.identity;
        }
    }

    private void HandlePlanetRotation()
    {
        float rotationY = m_targetRot.eulerAngles.y + Input.GetAxis("Mouse X") * RotationSpeed;
        float rotationX = m_targetRot.eulerAngles.x + Input.GetAxis("Mouse Y") * RotationSpeed;

        rotationX = ClampAngle(rotationX, XAngleMin, XAngleMax);
        rotationY = ClampAngle(rotationY, YAngleMin, YAngleMax);

        Quaternion localRotation = Quaternion.identity;
        localRotation.eulerAngles = new Vector3(rotationX, rotationY, 0.0f);
        m_targetRot = localRotation;

        if (Vector3.Distance(_camera.transform.localPosition, _camTarget.localPosition) < 1f)
        {
            Planet.localRotation = Quaternion.Lerp(
                Planet.localRotation,
                m_targetRot,
                Time.deltaTime
            );
        }
    }
    
    /// <summary>
    /// Tween the camera to zoom out position and resets the orthographic size.
    /// </summary>
    public Sequence CompleteZoomOut(float aTweenDuration = 0f, Action aOnConmpleteZoomOut = null)
    {
        m_ZoomAnimationOngoing = true;
        // The orthographic size is reset at once, not tweened.
        _orthoCamera.orthographicSize = orthographicSizeBase;

        // This tween moves the camera itself in world space. The flag is cleared, and the caller's
        // callback run, only in the final callback.
        return DOTween.Sequence()
            .Append(_camera.transform.DOMove(ZoomOutPosition, aTweenDuration).SetEase(Ease.InOutQuad))
            .AppendCallback(() =>
            {
                m_ZoomAnimationOngoing = false;
                aOnConmpleteZoomOut?.Invoke();
            });
    }
    
    private void ZoomOut(float aZoomVelocity)
    {
        // If the target is already at or past the far limit, nothing changes.
        if (_camTarget.localPosition.z >= MaxZoomOutDistance)
            return;

        // Within 50 units of ZoomOutPosition the target snaps there. Otherwise it covers
        // velocity*ZoomSpeedMultiplier*deltaTime of the gap, for example 1*10*0.016 = 0.16.
        if (Vector3.Distance(ZoomOutPosition, _camTarget.localPosition) < 50f)
        {
            _camTarget.localPosition = ZoomOutPosition;
        }
        else
        {
            _camTarget.localPosition = Vector3.Lerp(_camTarget.localPosition,
                ZoomOutPosition, aZoomVelocity * ZoomSpeedMultiplier * Time.deltaTime);
        }

        if (_camTarget.localPosition.z > MaxZoomOutDistance)
        {
            _camTarget.localPosition = new Vector3(_camTarget.localPosition.x,
                _camTarget.localPosition.y, MaxZoomOutDistance);
        }
    }
    
    public void ZoomIn(float aZoomVelocity, Vector3 aMousePosition)
    {
        // At or below the near limit, zooming in does nothing.
        if (_camTarget.localPosition.z <= MaxZoomInDistance)
            return;

        // The target heads toward the point RayDistance along the ray through the given screen
        // point. This makes the zoom aim at the fingers or cursor.
        var ray = _camera.ScreenPointToRay(aMousePosition);
        var newPos = ray.GetPoint(RayDistance);

        // The lerp runs on the world position, but the depth clamp below uses the local position.
        _camTarget.position = Vector3.Lerp(_camTarget.position,
            newPos, aZoomVelocity * ZoomSpeedMultiplier * Time.deltaTime);

        if (_camTarget.localPosition.z < MaxZoomInDistance)
        {
            _camTarget.localPosition = new Vector3(_camTarget.localPosition.x,
                _camTarget.localPosition.y, MaxZoomInDistance);
        }
    }
    
    public Sequence MoveToSequence(Vector3 aMoveToPos, float aTweenDuration = 0f, Action aOnConmpleteZoomOut = null)
    {
        // The destination is clamped to the pan and zoom limits. With the default field values,
        // (80, -40, 100) becomes (50, -30, 200).
        aMoveToPos.x = Mathf.Clamp(aMoveToPos.x, -MaxMovementX, MaxMovementX);
        aMoveToPos.y = Mathf.Clamp(aMoveToPos.y, -MaxMovementY, MaxMovementY);
        aMoveToPos.z = Mathf.Clamp(aMoveToPos.z, MaxZoomInDistance, MaxZoomOutDistance);

        m_ZoomAnimationOngoing = true;
        _orthoCamera.orthographicSize = orthographicSizeBase;

        return DOTween.Sequence()
            .Append(_camTarget.DOMove(aMoveToPos, aTweenDuration))
            .AppendCallback(() =>
            {
                m_ZoomAnimationOngoing = false;
                aOnConmpleteZoomOut?.Invoke();
            });
    }
    
    /// <summary>
    /// Current screen position of the input module's touch at this index. Callers pass only 0 and
    /// 1.
    /// </summary>
    private Vector2 GetPosition(int touchId)
    {
        return MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.touches[touchId].CurrentPosition;
    }

    private void LimitPlanetMovement()
    {
        // Only the target's world x and y are clamped, to plus or minus MaxMovementX and
        // MaxMovementY. Its z is left unchanged.
        float posX = _camTarget.position.x;
        float posY = _camTarget.position.y;

        posX = Mathf.Clamp(posX, -MaxMovementX, MaxMovementX);
        posY = Mathf.Clamp(posY, -MaxMovementY, MaxMovementY);

        _camTarget.position = new Vector3(posX, posY, _camTarget.position.z);
    }

    private void ManagePlanetMovement()
    {
        // With no touches the history is cleared, so the next touch starts a fresh drag or pinch.
        if (Input.touchCount == 0)
        {
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;
        }
        else if (Input.touchCount == 1 && !MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.IsOverUI(0))
        {
            // On the first frame of a drag, or when coming out of a pinch, the position is only
            // recorded. Otherwise the gap between gestures would be applied as movement.
            if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
            {
                oldTouchPositions[0] = GetPosition(0);
                oldTouchPositions[1] = null;
            }
            else
            {
                Vector2 newTouchPosition = GetPosition(0);
                // A jump of more than 100 px in one frame is halved; for example, a 160 px jump is
                // applied as 80.
                if (Vector2.Distance((Vector2) oldTouchPositions[0], newTouchPosition) > 100.0)
                    newTouchPosition = Vector2.Lerp((Vector2) oldTouchPositions[0], newTouchPosition, 0.5f);

                // The pan scales with depth as delta*z/(MaxZoomOutDistance*12), rotated by the
                // target's orientation. At z 300 with a maximum of 300, a 60 px drag moves 5
                // units; at z 150 it moves 2.5.
                _camTarget.transform.localPosition += _camTarget.transform.TransformDirection(
                    (Vector2)(((Vector2) oldTouchPositions[0] - newTouchPosition) * (_camTarget.transform.localPosition.z / (MaxZoomOutDistance * ZOOM_IMPACT))));

                if (_camTarget.transform.localPosition.z > MaxZoomOutDistance)
                {
                    _camTarget.transform.localPosition = new Vector3(_camTarget.transform.localPosition.x,
                        _camTarget.transform.localPosition.y,
                        MaxZoomOutDistance);
                }

                oldTouchPositions[0] = newTouchPosition;
                
                LimitPlanetMovement();
            }
        }
        else
        {
            // This branch covers two or more touches, or one touch over the UI. It acts only
            // during an unlocked pinch.
            if (m_IsZoomLocked == false)
            {
                if (m_IsZooming == true)
                {
                    // The first pinch frame only records both fingers and their spread.
                    if (oldTouchPositions[1] == null)
                    {
                        oldTouchPositions[0] = GetPosition(0);
                        oldTouchPositions[1] = GetPosition(1);
                        oldTouchVector = (Vector2) (oldTouchPositions[0] - oldTouchPositions[1]);
                        oldTouchDistance = oldTouchVector.magnitude;
                    }
                    else
                    {
                        var screen = new Vector2(_orthoCamera.pixelWidth, _orthoCamera.pixelHeight);
                         var touchPositions = new Vector2[] {
                            GetPosition(0),
                            GetPosition(1)
                        };

                        var newTouchVector = touchPositions[0] - touchPositions[1];
                        var newTouchDistance = newTouchVector.magnitude;

                        // If both spreads are zero, the size ratio below would be 0/0.
                        if (newTouchDistance == 0.0f && oldTouchDistance == 0.0f)
                        {
                            return;
                        }

                        // Within 1 unit of the far limit only spreading fingers proceed, and
                        // within 1 unit of the near limit only closing ones. Between the limits
                        // both proceed.
                        if (_camTarget.localPosition.z < MaxZoomOutDistance - 1f ||
                            newTouchDistance > oldTouchDistance)
                        {
                            if (_camTarget.localPosition.z > MaxZoomInDistance + 1f ||
                                newTouchDistance < oldTouchDistance)
                            {
                                // Shifts the target by the old midpoint's offset from screen
                                // centre at the old size, rescales, then shifts it back by the new
                                // midpoint's offset at the new size.
                                _camTarget.transform.localPosition += _camTarget.transform.TransformDirection(
                                    (Vector2) ((oldTouchPositions[0].Value + oldTouchPositions[1].Value - screen) *
                                               _orthoCamera.orthographicSize / screen.y));
                                // For example, a spread growing from 200 to 250 px multiplies the
                                // size by 0.8, so 10 becomes 8.
                                _orthoCamera.orthographicSize *= oldTouchDistance / newTouchDistance;

                                // Pinching can never make the size larger than its value at start.
                                _orthoCamera.orthographicSize = Mathf.Clamp(_orthoCamera.orthographicSize, 0.1f,
                                    orthographicSizeBase);

                                _camTarget.transform.localPosition -= _camTarget.transform.TransformDirection(
                                    (Vector2) ((touchPositions[0] + touchPositions[1] - screen) *
                                               _orthoCamera.orthographicSize / screen.y));

                                oldTouchPositions[0] = touchPositions[0];
                                oldTouchPositions[1] = touchPositions[1];
                                oldTouchVector = newTouchVector;
                                oldTouchDistance = newTouchDistance;
                            }
                        }
                    }
                    
                    LimitPlanetMovement();
                }
            }
        }
    }

    private void OnTouchDownHandler(InputData aInputData)
    {
        // Fires on any touch-down while at least two touches exist and neither of the first two is
        // over the UI. It seeds the last positions, so the first speed is measured from here.
        if (Input.touches.Length >= 2 &&
            !MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.IsOverUI(0) &&
            !MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.IsOverUI(1))
        {
            m_IsZooming = true;
            LastFinger0Position = MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.touches[0].CurrentPosition;
            LastFinger1Position = MonoSingleton<LorvaTor.InputModule.InputManager>.Instance.touches[1].CurrentPosition;
        }
    }
}
