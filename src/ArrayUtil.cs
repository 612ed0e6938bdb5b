/// <summary>
/// Array helpers.
/// </summary>
public static class ArrayUtil
{
	public static bool IsValidIndex<T>(T[] array, int index)
	{
		return array != null && 0 <= index && index < array.Length;
	}

	/// <summary>
	/// "[a,b,c]" from the elements of an array.
	/// </summary>
	public static string ToString(object array)
	{
		return ListUtil.ToString(array);
	}
}
