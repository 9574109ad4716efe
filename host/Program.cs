using System;

namespace Host
{
	/// <summary>
	/// The start of the game: builds the scene, boots it on the engine's frame loop, then reads
	/// commands from standard input, one a line, until the input ends or the game quits.
	/// </summary>
	public static class Program
	{
		public static int Main( string[] aArgs )
		{
			Boot.BuildScene();
			var lFrontend = new Frontend( Console.Out );
			lFrontend.RunBoot();
			lFrontend.Run( Console.In );
			return 0;
		}
	}
}
