/// <summary>
/// Tells whether a state machine ID is one of three draft variants (offline standard, online
/// standard, pass-and-play) by searching a fixed array.
/// </summary>
public static class EStateMachineHelper
{
    private static readonly EStateMachine[] DRAFT_STATE_MACHINE_IDS = new[]
    {
        EStateMachine.OfflineStandardDraft,
        EStateMachine.OnlineStandardDraft,
        EStateMachine.PassAndPlayDraft
    };

    public static bool IsDraftVariantGame(EStateMachine aStateMachineID)
    {
        return System.Array.Exists(DRAFT_STATE_MACHINE_IDS, x => x == aStateMachineID);
    }
}
