namespace LorvaTor.StateMachine
{
	/// <summary>A state machine: setting CurrentState ends the old state and begins the new one.</summary>
	public interface IStateMachine
	{
		IState CurrentState { get; set; }
		bool IsStarted();
	}
}
