// The host: starts scene 0, then reads commands from standard input, one a line, until its end,
// quit or Application.Quit. Debug.Log goes to standard error.
using System;

public static class Program
{
	public static void Main( string[] args )
	{
		Host.start();
		string line;
		while( ( line = Console.ReadLine() ) != null ) {
			try {
				if( !Host.command( line, Console.Out ) ) {
					break;
				}
			} catch( Exception e ) {
				Console.WriteLine( "bad command: " + line + " (" + e.Message + ")" );
			}
		}
	}
}
