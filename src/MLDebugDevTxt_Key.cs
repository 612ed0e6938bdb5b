/// <summary>
/// Debugテキスト定義
/// </summary>
public enum MLDebugDevTxt_Key
{
    /// <summary>
    /// Only AUTHOR has an explicit value, so the following keys take 1 through 9 in declaration
    /// order.
    /// </summary>
    AUTHOR = 0,
    APP_HOST,
    RESOURCE_HOST,
    BGM,
    SE,
    SHOW_ALLOC_MEM,
    ERROR_MODAL,
    MODEL_MAKE_POINT,
    TITLE_LOGIN,
    TUTORIAL,
}
