using System;

namespace Host
{
	/// <summary>
	/// The start of the game: builds the scene (of a debug build with --debug), boots it on the
	/// engine's frame loop (then loads the card test scene named as an argument, if any), then reads
	/// commands from standard input, one a line, until the input ends or the game quits.
	/// </summary>
	public static class Program
	{
		public static int Main( string[] aArgs )
		{
			Boot.DebugBuild = Array.IndexOf( aArgs, "--debug" ) >= 0;
			string lScene = Array.Find( aArgs, a => a != "--debug" );
			Boot.BuildScene();
			var lFrontend = new Frontend( Console.Out );
			lFrontend.RunBoot();
			if ( lScene != null && !TestScenes.Load( lFrontend, lScene ) )
			{
				Console.Error.WriteLine( "usage: Host.exe [--debug] [TEST_Cards|TEST_Corporations]" );
				return 2;
			}
			lFrontend.Run( Console.In );
			return 0;
		}
	}
}
