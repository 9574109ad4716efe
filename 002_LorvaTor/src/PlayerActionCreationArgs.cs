/// <summary>
/// Arguments used to create a player action
/// </summary>
public struct PlayerActionCreationArgs
{
	/// <summary>
	/// Value type, so it is copied on assignment and unset fields are zero.
	/// </summary>
	public int PlayerID;
	public int CardID;
}
