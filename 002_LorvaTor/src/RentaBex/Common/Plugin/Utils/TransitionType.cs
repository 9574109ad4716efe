namespace RentaBex.Common.Plugin.Utils
{
	/// <summary>
	/// TransitionType value.
	/// </summary>
	public enum TransitionType
	{
		/// <summary>
		/// The transition is displayed at normal speed.
		/// </summary>
		Normal,
		/// <summary>
		/// The transition has a defined duration.
		/// </summary>
		WithDuration
	}
}
