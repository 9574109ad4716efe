namespace LorvaTor.Events
{
	/// <summary>What a GameEvent sends with its raise: nothing, its sender, or sender and arguments.</summary>
	public enum EEventType
	{
		NoArgs,
		Sender,
		SenderAndArgs,
	}
}
