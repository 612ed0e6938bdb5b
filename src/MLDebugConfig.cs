/// <summary>
/// Compares the loaded AUTHOR string with i_Author; a missing entry reads as null, which matches
/// only a null argument.
/// </summary>
public class MLDebugConfig : MLDebugDevTxt
{
	public bool isAuthor(string i_Author)
	{
		return GetSTRING_Value(MLDebugDevTxt_Key.AUTHOR) == i_Author;
	}
}
