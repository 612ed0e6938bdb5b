/// <summary>
/// Debug unit commands, where NONE = 0 is the default.
/// </summary>
public enum DBG_UNITCOMMAND
{
    NONE = 0,
    FIRE,                   // 射撃
    KILL_THEM_ALL,          // 全滅
}
