/// <summary>
/// Builds a PlayerPassiveEffect from the same creation args that player actions use.
/// </summary>
public interface IPlayerPassiveEffectCreator
{
    PlayerPassiveEffect CreatePassiveEffect     (PlayerActionCreationArgs aArgs);
}
