/*
 * Holds one shell stack for a tank: its master shell record and remaining count, plus a
 * per-process unique id. Serialize and DeSerialize convert to and from MetalTankShellParamData,
 * which stores only the count and the master id.
 */
using UnityEngine;


/*----------------------------------------------------------------------------------------------------------*/
// 戦車弾薬パラメータ
/*----------------------------------------------------------------------------------------------------------*/

// セーブするデータ
[System.Serializable]
public class MetalTankShellParamData {
	public int bullet_num;
	public string mst_tank_shell_id;
}


public class MetalTankShellParam {

    // 仮のユニークｉｄ
    private static int mst_unique_id = 0;
    /// <summary>
    /// Post-increment hands out 0 to the first instance and 1 to the second. The counter is static,
    /// so ids are shared across all instances and are not saved.
    /// </summary>
    public static int GetUniqueId() {
        return mst_unique_id++;
    }

    // ユニークｉｄ
    private int m_unique_id;
	public int unique_id {
		get { return m_unique_id; }
		set { m_unique_id = value; }
	}

	// 残数
	private int m_bullet_num;
	public int bullet_num {
		get { return m_bullet_num; }
		set { m_bullet_num = value; }
	}

	// バトルテーブル
	private NR_parts_mst_tank_shell m_data;
	public NR_parts_mst_tank_shell	data { get { return m_data;}}


	// コンストラクタ
    public MetalTankShellParam() { m_unique_id = GetUniqueId(); }
    public MetalTankShellParam( string i_mst_id, int i_bullet_num )
	{
        m_unique_id = GetUniqueId();
        // The master record is looked up once by id here, and later reads go through data.
        m_data = Global.param.master.GetMstTankShellData(i_mst_id);

        m_bullet_num = i_bullet_num;
	}

	// 直列化
	public MetalTankShellParamData Serialize()
	{
		MetalTankShellParamData res = new MetalTankShellParamData();
		res.bullet_num = m_bullet_num;
		res.mst_tank_shell_id = m_data.tank_shell_id;
		return res;
	}

	// 逆直列化
	public void DeSerialize(MetalTankShellParamData i_data)
	{
		// The unique id is not restored. An instance built with the parameterless constructor
		// keeps the fresh id it was given there.
		m_bullet_num = i_data.bullet_num;

		m_data = Global.param.master.GetMstTankShellData(i_data.mst_tank_shell_id);
	}
}
