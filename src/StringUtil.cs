using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// String helpers.
/// </summary>
public static class StringUtil
{
	public static bool CheckPrefix(string str, string prefix)
	{
		return str != null && str.StartsWith(prefix, StringComparison.Ordinal);
	}

	public static bool CheckSurfix(string str, string surfix)
	{
		return str != null && str.EndsWith(surfix, StringComparison.Ordinal);
	}

	/// <summary>
	/// UTF-8 text of a Base64 string.
	/// </summary>
	public static string FromBase64(string base64)
	{
		return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
	}

	/// <summary>
	/// The strings joined with commas, e.g. {"a","b"} gives "a,b".
	/// </summary>
	public static string MakeStringList(List<string> list)
	{
		return string.Join(",", list.ToArray());
	}
}
