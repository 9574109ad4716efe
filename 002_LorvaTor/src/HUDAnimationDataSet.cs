/*
 * Stores HUD animation timing as an asset: a resource counter prefab plus a set of delays and
 * durations. Each timing is a ScaledFloat built from a base number and the same
 * ApplicationManager.FeedbackDurationScaler, so all entries share one scaler rather than each
 * carrying its own. The headers only group fields in the inspector and do not affect behaviour.
 */
using UnityEngine;


/// <summary>
/// Collector for HUD and UI animation data.
/// </summary>
public class HUDAnimationDataSet : ScriptableObject
{
    //============================================================================================
    // FIELDS
    //============================================================================================
    [Header("Prefab")]
    public GameObject ResourceCounterPrefab;

    [Header("Resource Counter Animation")]
    public ScaledFloat ResourceParticleSystemDelay = new ScaledFloat( 0.4f, ApplicationManager.FeedbackDurationScaler );
    public ScaledFloat ResourceQuantityChangePostDelay = new ScaledFloat( 0.5f, ApplicationManager.FeedbackDurationScaler );
    
    [Header("Energy to Heat Transfer Animation")]
    public ScaledFloat EnergyToHeatTransferPreDelay = new ScaledFloat( 2.0f, ApplicationManager.FeedbackDurationScaler );
    public ScaledFloat EnergyToHeatTransferPostDelay = new ScaledFloat( 2.0f, ApplicationManager.FeedbackDurationScaler );
    /// <summary>
    /// Unlike the fixed delays around it, this one is named as an amount per unit rather than a
    /// single total.
    /// </summary>
    public ScaledFloat ResourceTickerAnimationSecondsPerUnit = new ScaledFloat( 0.33f, ApplicationManager.FeedbackDurationScaler );

    [Header("Show Resource Won")]
    public ScaledFloat ShowResourceAnimationLength = new ScaledFloat( 1.0f, ApplicationManager.FeedbackDurationScaler );
    public ScaledFloat TimeResourceWonShown = new ScaledFloat( 1.5f, ApplicationManager.FeedbackDurationScaler );
    public ScaledFloat DelayBetweenResourceWonAnimation = new ScaledFloat( 0.25f, ApplicationManager.FeedbackDurationScaler );

    [Header("Show Resource Production Animation")]
    public ScaledFloat MaxRandomDelayBeforeProduction = new ScaledFloat( 0.33f, ApplicationManager.FeedbackDurationScaler );
}
