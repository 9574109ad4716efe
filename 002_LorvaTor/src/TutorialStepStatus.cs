/// <summary>
/// Attribute values for the tutorial step status attribute
/// </summary>
public static class TutorialStepStatus
{
	/// <summary>
	/// Only two outcomes exist: a step is either completed or quit.
	/// </summary>
	public const string COMPLETED = "completed";
	public const string QUIT = "quit";
}
