// Stand-in of the Eppy Tuple library (a tuple for runtimes without System.Tuple): the members the game calls.
namespace Eppy
{
	/// <summary>
	/// A pair whose items can be changed in place.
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

	public static class Tuple
	{
		public static Tuple<T1, T2> Create<T1, T2>(T1 aItem1, T2 aItem2)
		{
			return new Tuple<T1, T2>(aItem1, aItem2);
		}
	}
}
