/*
 * Gives the owner 2 MegaCredits, as one passive action, each time they play an event card. Other
 * players' event cards are ignored, and each qualifying play adds one trigger. Its custom value is
 * 0, so only the action's AI cost counts.
 */
using static CardPlayerAction;

public class OnCardEventPlayedPassiveEffect : PlayerPassiveEffect
{
    public OnCardEventPlayedPassiveEffect(int aPlayerID) : base(aPlayerID)
    {
    }

    protected override void ActivatePassiveEffect()
    {
        AddPlayerAction(new IncreaseResourcePlayerAction(PlayerID, EResourceType.MegaCredit,false, 2));
    }

    public void OnCardEventPlayedHandler(int aPlayerID, int aCardID)
    {
        if (aPlayerID != PlayerID)
            return;

        TriggerEffect(1);
    }

    protected override float GetPassiveEffectCustomValue()
    {
        return 0f;
    }

    protected override void InitializeData()
    {

    }

    protected override void AttachListeners()
    {
        CardPlayerAction.OnEventCardPlayed += OnCardEventPlayedHandler;
    }

    public override void DetachListeners()
    {
        CardPlayerAction.OnEventCardPlayed -= OnCardEventPlayedHandler;
    }
}
