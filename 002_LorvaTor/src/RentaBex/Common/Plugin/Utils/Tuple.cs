namespace RentaBex.Common.Plugin.Utils
{
	/// <summary>
	/// A pair whose items can be changed in place (the results screen ranks players in Item2).
	/// </summary>
	public class Tuple<T1, T2>
	{
		public T1 Item1 { get; set; }
		public T2 Item2 { get; set; }

		public Tuple(T1 aItem1, T2 aItem2)
		{
			Item1 = aItem1;
			Item2 = aItem2;
		}
	}
}
