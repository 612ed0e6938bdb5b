/// <summary>
/// Holds one global paused flag and notifies subscribers only when SetPause actually changes it, so
/// repeated calls with the same value fire nothing; TogglePause inverts the current flag through
/// that same path.
/// </summary>
public class Dungeon3dPause
{
    public delegate void DungeonPauseHandler(bool bStop);
    public static event DungeonPauseHandler OnPause
    {
        add { m_pauseHandlers += value; }
        remove { m_pauseHandlers -= value; }
    }

    private static bool m_bStoped = false;
    private static DungeonPauseHandler m_pauseHandlers;
    
    /// <summary>
    /// Resets the flag without invoking any handler, so subscribers are not told of this change.
    /// </summary>
    public static void ClearPause()
    {
        m_bStoped = false;
    }

    public static void SetPause(bool bStop)
    {
        if (bStop == true && m_bStoped == false)
        {
            m_bStoped = true;
            if (m_pauseHandlers != null) m_pauseHandlers.Invoke(true);
        }
        else if (bStop == false && m_bStoped == true)
        {
            m_bStoped = false;
            if (m_pauseHandlers != null) m_pauseHandlers.Invoke(false);
        }
    }

    public static void TogglePause()
    {
        SetPause(!m_bStoped);
    }

    public static bool GetPause()
    {
        return m_bStoped;
    }
}
