/// <summary>
/// Builds a PlayerAction from creation args and reports that action's name.
/// </summary>
public interface IPlayerActionCreator
{
    PlayerAction    CreatePlayerAction      (PlayerActionCreationArgs aArgs    );
    string          GetPlayerActionName     (                                  );
}
