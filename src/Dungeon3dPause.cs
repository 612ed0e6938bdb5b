/// <summary>
/// Global pause flag with a static event; listeners fire only when the state actually changes.
/// </summary>
public class Dungeon3dPause
{
    public delegate void DungeonPauseHandler(bool bStop);
    public static event DungeonPauseHandler OnPause
    {
        add { dwh += value; }
        remove { dwh -= value; }
    }

    private static bool m_bStoped = false;
    private static DungeonPauseHandler dwh;
    
    /// <summary>
    /// Resets the flag without notifying listeners, so they may still believe the game is paused.
    /// </summary>
    public static void ClearPause()
    {
        m_bStoped = false;
    }

    public static void SetPause(bool bStop)
    {
        // Repeated SetPause calls with the current state are no-ops and raise no event.
        if (bStop == true && m_bStoped == false)
        {
            m_bStoped = true;
            if (dwh != null) dwh.Invoke(true);
        }
        else if (bStop == false && m_bStoped == true)
        {
            m_bStoped = false;
            if (dwh != null) dwh.Invoke(false);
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
