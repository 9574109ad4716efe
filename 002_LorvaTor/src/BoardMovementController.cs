/*
 * Pans a board by easing its position toward a target point on the x/z plane. MoveBoard shifts the
 * target and clamps it inside bounds set by Initialize around the starting point. Update moves the
 * transform a fraction of the remaining distance each frame, and does nothing until Initialize has
 * run.
 */
using UnityEngine;

public class BoardMovementController : MonoBehaviour
{
    [Header("Movement Speed")]
    public float MovementSpeedMultiplier = 10;
    public float MovementChangeMultiplier = 0.2f;

    [Header("Position roof and ceiling values")]
    public float HorizontalCeilingDelta;
    public float HorizontalFloorDelta;
    public float VerticalCeilingDelta;
    public float VerticalFloorDelta;

    private Vector3 m_InitialPosition;
    private float HorizontalCeiling;
    private float HorizontalFloor;
    private float VerticalCeiling;
    private float VerticalFloor;
    private bool m_IsInitialized;
    private Vector3 m_TargetPosition;

    private void Start()
    {
        
    }

    private void Update()
    {
        if (!m_IsInitialized)
        {
            return;
        }
        // Vector3.Lerp clamps t to 0..1. At 60 fps with a speed of 10, t is about 0.16, so the
        // board covers 16% of the remaining gap per frame. If deltaTime × speed reaches 1, it
        // snaps straight to the target.
        transform.position = Vector3.Lerp(transform.position, m_TargetPosition, Time.deltaTime * MovementSpeedMultiplier);
    }
    
    public void Initialize(Vector3 aInitialPosition)
    {
        m_InitialPosition = m_TargetPosition = aInitialPosition;
        // Bounds are offsets from the starting point, so floor deltas are normally negative.
        this.HorizontalCeiling = m_InitialPosition.x + HorizontalCeilingDelta;
        this.HorizontalFloor = m_InitialPosition.x + HorizontalFloorDelta;
        this.VerticalCeiling = m_InitialPosition.z + VerticalCeilingDelta;
        this.VerticalFloor = m_InitialPosition.z + VerticalFloorDelta;
        m_IsInitialized = true;
    }

    public void MoveBoard(Vector2 aAppendingTranslation)
    {
        // The input's y drives world z. With a change multiplier of 0.2, x at 0 and a ceiling
        // delta of 5, a drag of 100 on x adds 20 and is clamped back to 5. If a floor exceeds its
        // ceiling, the Min/Max order makes the ceiling win.
        m_TargetPosition += new Vector3(aAppendingTranslation.x * MovementChangeMultiplier, 0, aAppendingTranslation.y * MovementChangeMultiplier);
        m_TargetPosition.x = (Mathf.Min(HorizontalCeiling, Mathf.Max(HorizontalFloor, m_TargetPosition.x)));
        m_TargetPosition.z = (Mathf.Min(VerticalCeiling, Mathf.Max(VerticalFloor, m_TargetPosition.z)));
    }

    public void ResetToInitialPosition()
    {
        m_TargetPosition = m_InitialPosition;
    }
}
