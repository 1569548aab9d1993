// The example engine host: builds the scene, runs the game's frames and feeds it input read
// from a script file or standard input (see README.md).
//   dotnet run --project host -- [--data DIR] [SCRIPT]
using System;
using System.IO;

public static class Program
{
	public static int Main( string[] pArgs )
	{
		string dataPath	= Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.UserProfile ), ".runner-data" );
		string script	= null;

		for( int i = 0; i < pArgs.Length; ++i )
		{
			if( pArgs[i] == "--data" ) { dataPath = pArgs[++i]; }
			else { script = pArgs[i]; }
		}

		Directory.CreateDirectory( dataPath );
		HostScene.build( dataPath );

		HostRunner runner	= new HostRunner( Console.WriteLine );
		TextReader input	= script == null ? Console.In : new StreamReader( script );
		string line;

		// The first frame runs Main.Start.
		runner.frames( 1 );

		while( !runner.quit && ( line = input.ReadLine() ) != null )
		{
			runner.run( line );
		}

		Console.WriteLine( "[Host](Main) " + ( runner.quit ? "Application quit" : "End of script" ) );
		return 0;
	}
}
