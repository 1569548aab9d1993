// The engine host's part of a scene: the objects the game looks up by name, built as the game's
// scene would hold them. Unity would load these from the scene file; here they are made in code.
using UnityEngine;

public static class HostScene
{
	#region Members
	//--------------------------
	// PUBLIC MEMBERS
	//--------------------------
	public const int	SCREEN_WIDTH	= 960;
	public const int	SCREEN_HEIGHT	= 560;
	// Half the stage height: the UI camera's view maps to the 960 x 560 stage.
	public const float	UI_ORTHO_SIZE	= 280.0f;
	#endregion

	//---------------------------------------
	// PUBLIC FUNCTIONS
	//---------------------------------------
	#region Public Functions
	/// <summary>
	/// Builds "Root Content" (Main with its TimeKeeper, NativeInterfaceReceiver, DownloadObb),
	/// "UI Content", "UI Camera" and "MainCamera". Main.Start runs on the first frame.
	/// </summary>
	public static Main build( string pDataPath )
	{
		EngineHost.dataPath = pDataPath;
		EngineHost.SetScreen( SCREEN_WIDTH, SCREEN_HEIGHT );

		Camera uiCamera				= new GameObject( "UI Camera" ).AddComponent<Camera>();
		uiCamera.orthographic		= true;
		uiCamera.orthographicSize	= UI_ORTHO_SIZE;

		Camera worldCamera			= new GameObject( "MainCamera" ).AddComponent<Camera>();
		worldCamera.orthographic	= true;

		new GameObject( "UI Content" );

		GameObject root				= new GameObject( "Root Content" );
		TimeKeeper timeKeeper		= root.AddComponent<TimeKeeper>();
		root.AddComponent<NativeInterfaceReceiver>();
		root.AddComponent<DownloadObb>();

		Main main					= root.AddComponent<Main>();
		main.timeKeeper				= timeKeeper;
		return main;
	}
	#endregion
}
