/// <summary>
/// Tracks two synchronization flags; IsSynchronized is true only while both are set, and
/// Desynchronize clears both.
/// </summary>
public class OnlineSynchronizationService
{
	public bool IsActionSynchronized { get; set; }
	public bool IsGameStateSynchronized { get; set; }
	public bool IsSynchronized => IsGameStateSynchronized && IsActionSynchronized;

	public void Desynchronize()
	{
		IsActionSynchronized = false;
		IsGameStateSynchronized = false;
	}
}
