// Test helper: one launch of the game through the host's scene, in this process, with its output
// captured. The game keeps process-wide statics, so each launch resets exactly those first.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each launch runs the whole game inside the test process. It resets the engine host and the
/// game's static fields, sends the console into a private log, builds the host scene on the given
/// data folder (or a new temporary one) and runs one frame. Tests then drive it through run, and
/// read the screen with show and the output with log. Tests run one at a time, since these statics
/// are shared.
/// </summary>
public class Launch
{
	public HostRunner	runner;
	public Main			main;
	public string		dataPath;
	private StringWriter _log = new StringWriter();

	public static string newDataPath()
	{
		string path = Path.Combine( Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString( "N" ) );
		Directory.CreateDirectory( path );
		return path;
	}

	public Launch( string pDataPath = null )
	{
		dataPath = pDataPath ?? newDataPath();
		EngineHost.Reset();
		_resetStatics();
		// Set before the scene is built and before the runner, which writes through
		// Console.WriteLine, so all their output lands in log.
		Console.SetOut( _log );
		main	= HostScene.build( dataPath );
		runner	= new HostRunner( Console.WriteLine );
		runner.frames( 1 );
	}

	public string log { get { return _log.ToString(); } }

	public string show()
	{
		return string.Join( "\n", runner.show() );
	}

	public void run( params string[] pLines )
	{
		foreach( string line in pLines )
		{
			runner.run( line );
		}
	}

	private static void _resetStatics()
	{
		_set( typeof( RalnoTec ), "_instance", null );
		_set( typeof( SaveData ), "_instance", null );
		_set( typeof( World ), "__tweener", null );
		_set( typeof( WMPointer ), "_uiCamera", null );
		_set( typeof( WMAssetManager ), "_STAGE_LOADING", true );
		_set( typeof( ConstantsApp ), "_pauseTracker", 0 );
		Soomla.Store.StoreEvents.OnBillingSupported		= delegate { };
		Soomla.Store.StoreEvents.OnBillingNotSupported	= delegate { };
		ConstantsApp.STAGE_WIDTH		= 960;
		ConstantsApp.STAGE_HEIGHT		= 560;
		ConstantsApp.OPTION_INFINITY_HEALTH	= false;
		// The tracker type is found by name in the game's assembly, and its two static tween lists
		// are emptied.
		Type tracker = typeof( Main ).Assembly.GetType( "WMTweenTracker" );
		((IList)tracker.GetField( "_tweenRemoval", BindingFlags.Static | BindingFlags.NonPublic ).GetValue( null )).Clear();
		((IList)tracker.GetField( "_tweenUpdate", BindingFlags.Static | BindingFlags.NonPublic ).GetValue( null )).Clear();
	}

	private static void _set( Type pType, string pField, object pValue )
	{
		// GetField gives null for a missing name, so a renamed field fails here with a
		// NullReferenceException.
		pType.GetField( pField, BindingFlags.Static | BindingFlags.NonPublic ).SetValue( null, pValue );
	}
}
