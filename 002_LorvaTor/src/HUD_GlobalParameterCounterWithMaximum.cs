/*
 * Renders a counter as "value/maximum" with rich-text colour tags and toggles two indicator
 * objects around each counter text update. The maximum is stored by Initialize, which should run
 * before the first text update. Until then the maximum reads as zero, so any non-negative value
 * counts as complete. The pre-update override shows the combined indicator, and the post-update
 * override hides it again only while the value is below the maximum.
 */
using UnityEngine;
using LorvaTor;

public class HUD_GlobalParameterCounterWithMaximum : HUD_GlobalParameterCounter
{
    [Header( "Maximum Value Indicator" )]
    [SerializeField]
    private GameObject MaximumValueIndicator;

    [Header( "Change and Maximum Value Indicator" )]
    [SerializeField]
    private GameObject ChangeAndMaximumValueIndicator;

    [Header( "Colors" )]
    [SerializeField]
    private Color NumeratorColor;

    [SerializeField]
    private Color DenominatorIncompleteColor;

    [SerializeField]
    private Color DenominatorCompleteColor;

    public int m_MaxCounterValue { get; private set; } // We could technically get this info from the server info instead, but this way this always works for any maximum value
    #region Methods

    protected override string GetCounterText()
    {
        // The denominator colour changes once the value reaches the maximum. For example, 5 of 9
        // uses the incomplete colour, while 9 of 9 or 10 of 9 uses the complete one.
        Color currentColor = m_CounterValue < m_MaxCounterValue ? DenominatorIncompleteColor : DenominatorCompleteColor;
        // ToHtmlStringRGBA returns hex digits without a leading '#', so the prefix is added here.
        // The numerator and the "/max" part each get their own colour tag.
        return "<color=#" + ColorUtility.ToHtmlStringRGBA( NumeratorColor ) + ">" + m_CounterValue + "</color>"
            + "<color=#" + ColorUtility.ToHtmlStringRGBA( currentColor ) + ">" + "/" + m_MaxCounterValue + "</color>";
    }

    protected override void PreUpdateCounterText()
    {
        base.PreUpdateCounterText();

        ChangeAndMaximumValueIndicator.SetActive( true );
        // The maximum indicator is shown only when the value is at or above the maximum, and is
        // hidden otherwise.
        MaximumValueIndicator.SetActive( m_CounterValue >= m_MaxCounterValue );
    }

    protected override void PostUpdateCounterText()
    {
        base.PostUpdateCounterText();

        // At or above the maximum, the combined indicator stays active after the update. Below it,
        // the indicator is turned off again.
        if( m_CounterValue < m_MaxCounterValue )
        {
            ChangeAndMaximumValueIndicator.SetActive( false );
        }
    }

    public void Initialize( int aMaxValue )
    {
        m_MaxCounterValue = aMaxValue;
    }

    #endregion Methods
}
