//----------------------------------------------------------------------
// <summary>
// 例外の種類.
// </summary>
//----------------------------------------------------------------------

/// <summary>
/// Kinds of failure an assert reports; the value is the error code it leaves (-2000 is the
/// code the callers pass for programmer errors).
/// </summary>
public class ExceptionManager
{
	public enum ExceptionType
	{
		PROGRAM	= ErrorCode.PROGRAMMER_ERROR,	// プログラムエラー
	}
}
