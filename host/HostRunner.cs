// The engine host's frame loop and input device: runs frames at a fixed time step and turns one
// script command a line into input, native messages and display output.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class HostRunner
{
	#region Members
	//--------------------------
	// PUBLIC MEMBERS
	//--------------------------
	public const float FRAME_TIME = 1.0f / 30.0f;

	//--------------------------
	// PRIVATE MEMBERS
	//--------------------------
	private Action<string> _output;
	#endregion

	public HostRunner( Action<string> pOutput )
	{
		_output = pOutput;
	}

	//---------------------------------------
	// PUBLIC FUNCTIONS
	//---------------------------------------
	#region Public Functions
	public bool quit { get { return EngineHost.quitRequested; } }

	public void frames( int pCount )
	{
		for( int i = 0; i < pCount && !quit; ++i )
		{
			EngineHost.Step( FRAME_TIME );
		}
	}

	public void wait( float pSeconds )
	{
		frames( Math.Max( 1, Mathf.RoundToInt( pSeconds / FRAME_TIME ) ) );
	}

	/// <summary>
	/// Runs one command; returns false for an unknown command. Blank lines and # comments do
	/// nothing.
	/// </summary>
	public bool run( string pLine )
	{
		string[] args = pLine.Trim().Split( new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );

		if( args.Length == 0 || args[0].StartsWith( "#" ) )
		{
			return true;
		}

		switch( args[0] )
		{
			case "wait":	wait( _float( args, 1, 1.0f ) ); break;
			case "press":	_key( args[1], 0.0f ); break;
			case "hold":	_key( args[1], _float( args, 2, 1.0f ) ); break;
			case "click":	click( _float( args, 1, 0 ), _float( args, 2, 0 ) ); break;
			case "native":	_native( args[1], args.Length > 2 ? string.Join( " ", args, 2, args.Length - 2 ) : null ); break;
			case "focus":	EngineHost.Focus( bool.Parse( args[1] ) ); frames( 1 ); break;
			case "pause":	EngineHost.Pause( bool.Parse( args[1] ) ); frames( 1 ); break;
			case "screen":	EngineHost.SetScreen( (int)_float( args, 1, HostScene.SCREEN_WIDTH ), (int)_float( args, 2, HostScene.SCREEN_HEIGHT ) ); frames( 1 ); break;
			case "show":	show(); break;
			case "quit":	Application.Quit(); break;
			default:
				_output( "[Host](run) Unknown command: " + pLine );
				return false;
		}

		return true;
	}

	/// <summary>
	/// A click at screen pixels with the origin at the top left.
	/// </summary>
	public void click( float pX, float pY )
	{
		EngineHost.MouseMove( pX, Screen.height - pY );
		frames( 1 );
		EngineHost.MouseDown();
		frames( 2 );
		EngineHost.MouseUp();
		frames( 2 );
	}

	/// <summary>
	/// Stands in for the display: each active text and button under "UI Content", with its screen
	/// position (pixels, origin at the top left).
	/// </summary>
	public List<string> show()
	{
		List<string> lines		= new List<string>();
		GameObject uiContent	= GameObject.Find( "UI Content" );

		foreach( tk2dTextMesh text in uiContent.GetComponentsInChildren<tk2dTextMesh>() )
		{
			lines.Add( "text \"" + text.text.Replace( "\n", "\\n" ) + "\" at " + _toScreen( text.transform.position ) );
		}

		foreach( Collider collider in uiContent.GetComponentsInChildren<Collider>() )
		{
			lines.Add( "button " + collider.gameObject.name + " at " + _toScreen( collider.bounds.center ) );
		}

		_output( "[Host](show) " + lines.Count + " items" );
		foreach( string line in lines )
		{
			_output( "  " + line );
		}

		return lines;
	}
	#endregion

	//---------------------------------------
	// PRIVATE FUNCTIONS
	//---------------------------------------
	#region Private Functions
	private void _key( string pName, float pSeconds )
	{
		KeyCode key = (KeyCode)Enum.Parse( typeof( KeyCode ), pName, true );
		EngineHost.KeyDown( key );
		frames( 1 );
		wait( pSeconds );
		EngineHost.KeyUp( key );
		frames( 1 );
	}

	private void _native( string pMethod, string pArgument )
	{
		NativeInterfaceReceiver receiver = null;

		foreach( GameObject obj in EngineHost.AllObjects() )
		{
			receiver = receiver ?? obj.GetComponent<NativeInterfaceReceiver>();
		}

		if( pArgument == null )
		{
			receiver.SendMessage( pMethod );
		}
		else
		{
			receiver.SendMessage( pMethod, pArgument );
		}

		frames( 1 );
	}

	private string _toScreen( Vector3 pWorld )
	{
		Camera cam	= GameObject.Find( "UI Camera" ).GetComponent<Camera>();
		Vector3 rel	= pWorld - cam.transform.position;
		float x		= ( rel.x / ( cam.orthographicSize * cam.aspect ) + 1.0f ) * 0.5f * Screen.width;
		float y		= ( 1.0f - rel.y / cam.orthographicSize ) * 0.5f * Screen.height;
		return Mathf.RoundToInt( x ) + " " + Mathf.RoundToInt( y );
	}

	private float _float( string[] pArgs, int pIndex, float pDefault )
	{
		return pArgs.Length > pIndex ? float.Parse( pArgs[pIndex], CultureInfo.InvariantCulture ) : pDefault;
	}
	#endregion
}
