/*
 * Converts strings to numbers, returning 0 and optionally raising an application assertion when
 * the text cannot be parsed.
 */
using UnityEngine;

public static class ParseUtil
{
    public static int ParseInt(string s, bool bAssert = true)
    {
        int t;
        if (int.TryParse(s, out t))
        {
            return t;
        }
        double d;
        // Decimal text falls back through double and is truncated toward zero, so "3.9" gives 3
        // and "-3.9" gives -3.
        if (double.TryParse(s, out d))
        {
            return (int)d;
        }
        if (bAssert)
        {
            AppUtility.Assert(false, s + "は整数ではない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
        }
        return 0;
    }
    public static long ParseLong(string s, bool bAssert = true)
    {
        long t;
        if (long.TryParse(s, out t))
        {
            return t;
        }
        double d;
        if (double.TryParse(s, out d))
        {
            return (long)d;
        }
        if (bAssert)
        {
            AppUtility.Assert(false, s + "は整数ではない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
        }
        return 0;
    }
    /// <summary>
    /// Unlike the integer parsers there is no fallback, so any text that float.TryParse rejects,
    /// including null, yields 0.
    /// </summary>
    public static float ParseFloat(string s, bool bAssert = true)
    {
        float t;
        if (float.TryParse(s, out t))
        {
            return t;
        }
        if (bAssert)
        {
            AppUtility.Assert(false, s + "は実数ではない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
        }
        return 0;
    }
}
