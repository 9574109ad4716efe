/// <summary>
/// Attribute names for the tutorial step event
/// </summary>
public static class TutorialStepAttributes
{
	public const string STEP_ID = "step_id";
	public const string STEP_SEQUENCE_NUMBER = "step_sequence_number";
	/// <summary>
	/// Takes a TutorialStepStatus value: completed or quit.
	/// </summary>
	public const string STEP_STATUS = "step_status";
	public const string TIME_ON_STEP = "time_on_step";
	public const string IS_TUTO_COMPLETE = "is_tuto_complete";
}
