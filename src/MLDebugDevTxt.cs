/// <summary>
/// Pairs a ten-entry array of default objects (three strings, then seven floats) with per-key
/// accessors over MLDebugDevTxtBase. Each GetValue_ method forwards one MLDebugDevTxt_Key to the
/// base's string or float lookup, and each IsON_ method forwards to the base's IsON. All of them
/// therefore return null, NaN or false when debug mode is off, no resource was loaded or the key is
/// absent.
/// </summary>
public static class MLDebugDevTxt_Value
{
	public static readonly object[] defValue = new object[10] { "SOMEBODY", "http://???:50080/", "http://???:50082/", 1f, 1f, 1f, 1f, 0f, 0f, 0f };
}
public class MLDebugDevTxt : MLDebugDevTxtBase
{
	public string GetValue_AUTHOR()
	{
		return GetSTRING_Value(MLDebugDevTxt_Key.AUTHOR);
	}

	public string GetValue_APP_HOST()
	{
		return GetSTRING_Value(MLDebugDevTxt_Key.APP_HOST);
	}

	public string GetValue_RESOURCE_HOST()
	{
		return GetSTRING_Value(MLDebugDevTxt_Key.RESOURCE_HOST);
	}

	public float GetValue_BGM()
	{
		return GetFLOAT_Value(MLDebugDevTxt_Key.BGM);
	}

	public float GetValue_SE()
	{
		return GetFLOAT_Value(MLDebugDevTxt_Key.SE);
	}

	public float GetValue_SHOW_ALLOC_MEM()
	{
		return GetFLOAT_Value(MLDebugDevTxt_Key.SHOW_ALLOC_MEM);
	}

	public float GetValue_ERROR_MODAL()
	{
		return GetFLOAT_Value(MLDebugDevTxt_Key.ERROR_MODAL);
	}

	public float GetValue_MODEL_MAKE_POINT()
	{
		return GetFLOAT_Value(MLDebugDevTxt_Key.MODEL_MAKE_POINT);
	}

	public float GetValue_TITLE_LOGIN()
	{
		return GetFLOAT_Value(MLDebugDevTxt_Key.TITLE_LOGIN);
	}

	/// <summary>
	/// The IsON_ checks read the same float as the matching GetValue_ method, and any non-zero
	/// number counts as on, e.g. 0.5 or -1; TUTORIAL has an on/off check but no float getter.
	/// </summary>
	public bool IsON_BGM()
	{
		return IsON(MLDebugDevTxt_Key.BGM);
	}

	public bool IsON_SE()
	{
		return IsON(MLDebugDevTxt_Key.SE);
	}

	public bool IsON_SHOW_ALLOC_MEM()
	{
		return IsON(MLDebugDevTxt_Key.SHOW_ALLOC_MEM);
	}

	public bool IsON_ERROR_MODAL()
	{
		return IsON(MLDebugDevTxt_Key.ERROR_MODAL);
	}

	public bool IsON_MODEL_MAKE_POINT()
	{
		return IsON(MLDebugDevTxt_Key.MODEL_MAKE_POINT);
	}

	public bool IsON_TITLE_LOGIN()
	{
		return IsON(MLDebugDevTxt_Key.TITLE_LOGIN);
	}

	public bool IsON_TUTORIAL()
	{
		return IsON(MLDebugDevTxt_Key.TUTORIAL);
	}
}
