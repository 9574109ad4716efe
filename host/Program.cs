using System;

namespace Host
{
	/// <summary>
	/// The start of the game: builds the scene, boots it on the engine's frame loop (then loads the
	/// card test scene named as the argument, if any), then reads commands from standard input, one a
	/// line, until the input ends or the game quits.
	/// </summary>
	public static class Program
	{
		public static int Main( string[] aArgs )
		{
			Boot.BuildScene();
			var lFrontend = new Frontend( Console.Out );
			lFrontend.RunBoot();
			if ( aArgs.Length > 0 && !TestScenes.Load( lFrontend, aArgs[ 0 ] ) )
			{
				Console.Error.WriteLine( "usage: Host.exe [TEST_Cards|TEST_Corporations]" );
				return 2;
			}
			lFrontend.Run( Console.In );
			return 0;
		}
	}
}
