namespace LorvaTor.StateMachine
{
	/// <summary>A condition a transition tests; it gets the service provider while active.</summary>
	public interface ICondition : IServiceUser
	{
		bool IsSatisfied();
	}
}
