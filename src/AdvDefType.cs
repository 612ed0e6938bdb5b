/// <summary>
/// Groups integer constants for input kinds and 0/1 return codes with an enum of script function
/// identifiers.
/// </summary>
public static class AdvDefType
{
	// クリック・タップ
	public const int INPUT_CLICK = 0;
	// エンター・決定キー
	public const int INPUT_ENTER = 1;
	// シフト・戻るキー
	public const int INPUT_SHIFT = 2;
	/// <summary>
	/// RET_FALSE and RET_TRUE share values 0 and 1 with SCR_RET_COM_FALSE and SCR_RET_COM_TRUE.
	/// </summary>
	public const int RET_FALSE = 0;
	public const int RET_TRUE = 1;

	public enum STCFuncEnum
	{
		SETINTRERUTNVALUE,
		SETSTRINGRETURNVALUE,
		SETBOOLEANRETURNVALUE,
		WINDOW_OPEN,
		WINDOW_CLOSE,
		WINDOW_CLEAR,
		WINDOW_TALK,
		WINDOW_WAIT,
		BG_SET,
		BG_SHOW,
		BG_HIDE,
		CHARA_SET,
		CHARA_IN,
		CHARA_OUT,
		CHARA_WAIT,
		GET_INPUT,
		GET_RANDOM,
		TEST_EXEC
	}

	// コマンドの戻り値用
	public const int SCR_RET_COM_TRUE = 1;
	public const int SCR_RET_COM_FALSE = 0;

}
