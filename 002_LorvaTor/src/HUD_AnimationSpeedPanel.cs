/*
 * Exposes a read-only accessor for the animation speed factor variable assigned in the inspector.
 */
using UnityEngine;
using LorvaTor.Variables;

public class HUD_AnimationSpeedPanel : MonoBehaviour
{
    [SerializeField]
    private FloatVariable           m_AnimationSpeedFactor;

    public FloatVariable AnimationSpeedFactor
    {
        get
        {
            return m_AnimationSpeedFactor;
        }
    }
}
