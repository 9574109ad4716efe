/*
 * Configures the global-parameter HUD widgets from a game data set. The two bars get their min,
 * max and multiplier, and the ocean counter gets its maximum. Then each widget receives its
 * starting value, and in solo games the generation counter's tooltip term is replaced.
 */
using UnityEngine;
using LorvaTor;

public class HUD_GlobalParameters : MonoBehaviour
{
    #region Members

    [Header( "Generation Level" )]
    public HUD_GlobalParameterCounter GenerationLevelCounter;

    [Header( "Oxygen Level" )]
    public HUD_GlobalParameterBar OxygenBar;

    [Header( "Temperature Level" )]
    public HUD_GlobalParameterBar TemperatureBar;
    
    [Header( "Ocean Level" )]
    public HUD_GlobalParameterCounterWithMaximum OceanTileCounter;    
    #endregion Members

    #region Methods

    public void Initialize( TM_GameDataSet aGameDataSet )
    {
        TemperatureBar.Initialize( aGameDataSet.TemperatureData.MinValue, aGameDataSet.TemperatureData.MaxValue, aGameDataSet.TemperatureData.IncreaseMultiplier );
        OxygenBar.Initialize( aGameDataSet.OxygenData.MinValue, aGameDataSet.OxygenData.MaxValue, aGameDataSet.OxygenData.IncreaseMultiplier );
        // The ocean maximum is set before its starting count, so the denominator is already known
        // when SetCounter is called.
        OceanTileCounter.Initialize( aGameDataSet.OceanData.MaxValue );
        GenerationLevelCounter.SetCounter( aGameDataSet.InitialGenerationLevel );

        TemperatureBar.SetLevel( aGameDataSet.TemperatureData.InitialAmount, false );
        OceanTileCounter.SetCounter( aGameDataSet.OceanData.InitialAmount );
        OxygenBar.SetLevel( aGameDataSet.OxygenData.InitialAmount, false );

        InitializeTooltips();
    }

    private void InitializeTooltips()
    {
        // Only solo-mode games change the term; otherwise the tooltip keeps its existing term.
        if( GameManager.Instance.Game.GameInfo.IsSoloModeGame() )
        {
            var tooltip = GenerationLevelCounter.GetComponent<TooltipTrigger>();
            if( tooltip != null )
            {
                // Index 1 picks the second Localize component under the tooltip panel. If fewer
                // than two exist, the indexing throws IndexOutOfRangeException.
                tooltip.TooltipPanel.GetComponentsInChildren<I2.Loc.Localize>()[1].Term = "Tooltip/Generation_solo";
            }
        }
    }

    #endregion Methods
}
