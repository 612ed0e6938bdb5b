/// <summary>
/// Tracks a tank shell's remaining bullets. BattleTankShellParam forwards the id, the count and the
/// master data to a wrapped MetalTankShellParam.
/// </summary>
[System.Serializable]
public class BattleTankShellParamData
{
    public int bullet_num; // バレット数
    public string mst_tank_shell_id;
}

public class BattleTankShellParam
{
    MetalTankShellParam m_base;
    public NR_parts_mst_tank_shell m_data;

    public BattleTankShellParam() { }

    public BattleTankShellParam(MetalTankShellParam i_param)
    {
        m_base = i_param;
    }

    public int unique_id
    {
        get { return m_base.unique_id; }
        set { m_base.unique_id = value; }
    }

    public int bullet_num
    {
        get { return m_base.bullet_num; }
        set { m_base.bullet_num = value; }
    }

    public NR_parts_mst_tank_shell data
    {
        get { return m_base.data; }
    }

    /// <summary>
    /// Refuses without change at zero or below: a count of 1 drops to 0 and returns true, then the
    /// next call returns false.
    /// </summary>
    public bool DecBulletNum()
    {
        if (bullet_num <= 0)
        {
            return false;
        }

        bullet_num--;
        return true;
    }
}
