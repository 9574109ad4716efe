namespace RentaBex.Common.Plugin.Manager.Random
{
	/// <summary>
	/// Interface RandomManager
	/// </summary>
	public interface IRandomManager
	{
		/// <summary>
		/// Gets the current seed.
		/// </summary>
		/// <returns>The seed.</returns>
		int GetSeed();
		
		/// <summary>
		/// Set the random seed.
		/// </summary>
		void SetSeed(int seed);
		
		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <returns>The value.</returns>
		float GetValue();

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <returns>The value.</returns>
		int GetValue(int min, int max);
	}
}
