using UnityEngine;

/// <summary>
/// Debug log entry point; goes to the engine log and the kept error-report lines.
/// </summary>
public static class DebugEx
{
	public static void Log( object i_message )
	{
		Debug.Log( i_message );
	}
}
