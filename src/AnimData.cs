/// <summary>
/// Animation modes and four arrow directions; MAX equals 4, counting modes.
/// </summary>
public enum AnimMode
{
    NONE = 0,
    MAP_WAIT,
    WALK,
    RUN,
    MAX
}

public enum Arrow
{
    Up = 0,
    Down,
    Left,
    Right
}
