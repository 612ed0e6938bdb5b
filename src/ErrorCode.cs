/// <summary>
/// Codes passed to AppUtility.Assert.
/// </summary>
public static class ErrorCode
{
	/// <summary>
	/// A broken rule of the program itself (a naming rule, a failed instantiation).
	/// </summary>
	public const int PROGRAMMER_ERROR = -2000;
}
