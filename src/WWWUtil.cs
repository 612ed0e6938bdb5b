//----------------------------------------------------------------------
// <summary>
// WWWのユーティリティ.
// </summary>
//----------------------------------------------------------------------

/// <summary>
/// Helpers for the error text of a finished WWW.
/// </summary>
public static class WWWUtil
{
	/// <summary>
	/// True when the error says the file is not on the server (HTTP 404), which a retry won't mend.
	/// </summary>
	public static bool IsFileNotFound( string i_Error )
	{
		if( string.IsNullOrEmpty( i_Error ) )
		{
			return false;
		}
		return i_Error.Contains( "404" ) || i_Error.ToLower().Contains( "not found" );
	}
}
