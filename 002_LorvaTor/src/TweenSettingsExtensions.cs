using DG.Tweening;

//////////////////////////////////////////////////////////////////////////////// INTERVAL
public static class TweenSettingsExtensions
{
    static float MINIMUM_INTERVAL_TIME = 0.0000001f;

    /// <summary>
    /// Puts an interval before the callback so queued callbacks run one after another in call
    /// order.
    /// </summary>
    public static Sequence AppendQueuedCallback(this Sequence aSequence, TweenCallback aCallback)
    {
        // Append a minimal interval to make sure a callback is run in sequential order
        aSequence.AppendInterval(MINIMUM_INTERVAL_TIME);

        // Append a callback, but make sure to disconnect the extensions to make sure we don't append infinitively
        aSequence.AppendCallback(aCallback.Invoke);

        return aSequence;
    }
}
