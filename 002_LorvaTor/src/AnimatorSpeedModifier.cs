/*
 * Multiplies an Animator's speed by a ScaledFloat factor while the component is enabled, and
 * divides it back out when disabled or before the factor changes. The factor is built with
 * ApplicationManager.FeedbackAnimatorScaler, and Awake seeds its base value from the saved
 * AnimationSpeedFactor.
 */
using LorvaTor;
using UnityEngine;

public class AnimatorSpeedModifier : MonoBehaviour
{
    [SerializeField]
    private Animator AnimatorToModify;

    [SerializeField]
    ScaledFloat m_SpeedFactor = new ScaledFloat(ApplicationManager.FeedbackAnimatorScaler);


    public float SpeedFactor
    {
        get { return m_SpeedFactor.Value; }
        set { m_SpeedFactor.ChangeBaseValue(value); }
    }

    private void Awake()
    {
        m_SpeedFactor.ChangeBaseValue(MonoSingleton<ApplicationManager>.Instance.Configuration.Settings.AnimationSpeedFactor.Value);

        if(AnimatorToModify == null)
        {
            // Falls back to an Animator on the same GameObject when none is assigned in the
            // inspector.
            AnimatorToModify = GetComponent<Animator>();
        }
    }

    private void OnEnable()
    {
        ApplySpeedModifier();
    }

    private void OnDisable()
    {
        if (AnimatorToModify != null)
        {
            // Divides directly because RevertSpeedModifier would return early here, since enabled
            // is already false during OnDisable.
            AnimatorToModify.speed /= m_SpeedFactor;
        }
    }
    public void ApplySpeedModifier()
    {
        if (AnimatorToModify == null || !enabled)
        {
            return;
        }

        AnimatorToModify.speed *= m_SpeedFactor;
    }

    public void RevertSpeedModifier()
    {
        if(AnimatorToModify == null || !enabled)
        {
            return;
        }

        AnimatorToModify.speed /= m_SpeedFactor;
    }

    public void OnAnimationSpeedFactorChanged(Object aSender, Object aArgs)
    {
        LorvaTor.Variables.FloatVariable floatVariableChanged = aArgs as LorvaTor.Variables.FloatVariable;
        if(floatVariableChanged == null)
        {
            return;
        }

        // Reverting with the old factor first keeps speeds from compounding: with speed 1 and a
        // factor of 2, speed 2 returns to 1, and a new factor of 3 gives 3 rather than 6.
        RevertSpeedModifier();
        m_SpeedFactor.ChangeBaseValue(floatVariableChanged.Value);
        ApplySpeedModifier();
    }
}
