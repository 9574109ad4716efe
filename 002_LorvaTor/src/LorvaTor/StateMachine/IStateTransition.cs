namespace LorvaTor.StateMachine
{
	/// <summary>A transition: tells whether it may leave the current state, and moves the machine on.</summary>
	public interface IStateTransition : IServiceUser
	{
		bool CanTransitionToNextState(IState aCurrentState);
		void TransitionToNextState(IStateMachine aStateMachine);
	}
}
