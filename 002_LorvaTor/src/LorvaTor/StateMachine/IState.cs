namespace LorvaTor.StateMachine
{
	/// <summary>A state of a state machine: begun on entry, updated each frame, ended on exit.</summary>
	public interface IState
	{
		void Begin(IServiceProvider aServiceProvider);
		void Update();
		void End();
	}
}
