/*
 * Holds one master-data row for a battle status abnormality and turns its four numbers num_a to
 * num_d into random rates. The int type field, cast to MLConstantEnum.STATUS_ABNORMAL, decides
 * which pair of numbers each rate method draws from, so one field can mean different things for
 * different types. Static helpers test a status bitmask, find a row's type by id through
 * Global.param.master, and sort types into duration groups. The rate methods read only what
 * initialize stored.
 */
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class NR_parts_mst_battle_abnormal : NR_Base_parts
{
	private string	m_battle_abnormal_id; public string battle_abnormal_id { get { return m_battle_abnormal_id; } }
	private string	m_name;				  public string name			 { get { return m_name; } }
	private int		m_type;				  public int	type		     { get { return m_type; } }
	private string	m_common_eff;		  public string common_eff		 { get { return m_common_eff; } }
	private string	m_human_eff;		  public string human_eff		 { get { return m_human_eff; } }
	private string	m_tank_eff;			  public string tank_eff		 { get { return m_tank_eff; } }
	private int		m_num_a;			  public int	num_a			 { get { return m_num_a; } }
	private int		m_num_b;			  public int	num_b			 { get { return m_num_b; } }
	private int		m_num_c;			  public int	num_c			 { get { return m_num_c; } }
	private int		m_num_d;			  public int	num_d			 { get { return m_num_d; } }
	private int		m_is_apply_tank;	  public int	is_apply_tank	 { get { return m_is_apply_tank; } }
	private int		m_is_apply_character; public int	is_apply_character { get { return m_is_apply_character; } }

	/// <summary>
	/// Groups abnormality types by how long they last; GetDurationType maps each STATUS_ABNORMAL
	/// onto one of these.
	/// </summary>
	public enum DURATION_TYPE
	{
		TEMPORARY = 0, // 一時的
		CONTINUOUS,    // 継続
		GAS,           // 毒霧
	}

	/// <summary>
	/// Equals the number of DURATION_TYPE members, whose values run 0 to 2.
	/// </summary>
	public const int DURATION_NUM = 3;

	public NR_parts_mst_battle_abnormal()
	{
	}

	/// <summary>
	/// Reads the twelve keys in declaration order and stops with false at the first one _parse
	/// rejects; a null dictionary fails at once.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null) { return false; }
		if (!_parse(ref m_battle_abnormal_id, i_Data, "battle_abnormal_id", true)) { return false; }
		if (!_parse(ref m_name, i_Data, "name", true)) { return false; }
		if (!_parse(ref m_type, i_Data, "type")) { return false; }
		if (!_parse(ref m_common_eff, i_Data, "common_eff", false)) { return false; }
		if (!_parse(ref m_human_eff, i_Data, "human_eff", false)) { return false; }
		if (!_parse(ref m_tank_eff, i_Data, "tank_eff", false)) { return false; }
		if (!_parse(ref m_num_a, i_Data, "num_a")) { return false; }
		if (!_parse(ref m_num_b, i_Data, "num_b")) { return false; }
		if (!_parse(ref m_num_c, i_Data, "num_c")) { return false; }
		if (!_parse(ref m_num_d, i_Data, "num_d")) { return false; }
		if (!_parse(ref m_is_apply_tank, i_Data, "is_apply_tank")) { return false; }
		if (!_parse(ref m_is_apply_character, i_Data, "is_apply_character")) { return false; }
		return true;
	}

	/// <summary>
	/// Treats i_val as a bitmask with one bit per abnormality, at the position given by the enum
	/// value. Example: for an enum value of 3 the mask is 1 &lt;&lt; 3 = 8, so i_val 10 (binary
	/// 1010) gives 10 &amp; 8 = 8 and returns true, while i_val 5 gives 0 and false.
	/// </summary>
	public static bool IsCheckStatusBit(long i_val, MLConstantEnum.STATUS_ABNORMAL i_type)
	{
		if ((i_val & (1 << (int) i_type)) != 0) { return true; }
		return false;
	}

	/// <summary>
	/// Returns NONE when no master row exists for the id; otherwise the row's stored type is cast
	/// straight to the enum without checking that it is a defined member.
	/// </summary>
	public static MLConstantEnum.STATUS_ABNORMAL GetStatusTypeByMstId(string i_mst_id)
	{
		NR_parts_mst_battle_abnormal mstBattleAbnormal = Global.param.master.GetMstBattleAbnormalData(i_mst_id, false);
		if (mstBattleAbnormal == null) { return MLConstantEnum.STATUS_ABNORMAL.NONE; }
		return (MLConstantEnum.STATUS_ABNORMAL)mstBattleAbnormal.type;
	}

	/// <summary>
	/// The five GAS_ types map to GAS, and POISON, ACID and PARALYSIS to CONTINUOUS; every other
	/// value, NONE included, falls through to TEMPORARY.
	/// </summary>
	public static DURATION_TYPE GetDurationType(MLConstantEnum.STATUS_ABNORMAL i_type)
	{
		switch (i_type)
		{
			case MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_POISON:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE:
				return DURATION_TYPE.GAS;
			case MLConstantEnum.STATUS_ABNORMAL.POISON:
			case MLConstantEnum.STATUS_ABNORMAL.ACID:
			case MLConstantEnum.STATUS_ABNORMAL.PARALYSIS:
				return DURATION_TYPE.CONTINUOUS;
		}
		return DURATION_TYPE.TEMPORARY;
	}

	/// <summary>
	/// Only POISON, ACID and FLAME have a damage rate, drawn by MathUtil.RandomRange between num_a
	/// and num_b; other types give 0. Example: a POISON row with num_a 5 and num_b 10 returns
	/// RandomRange(5, 10).
	/// </summary>
	public int GetDamageRate(bool bTank = false)
	{
		MLConstantEnum.STATUS_ABNORMAL st_type = (MLConstantEnum.STATUS_ABNORMAL)type;
		switch (st_type)
		{
			case MLConstantEnum.STATUS_ABNORMAL.POISON:
			case MLConstantEnum.STATUS_ABNORMAL.ACID:
			case MLConstantEnum.STATUS_ABNORMAL.FLAME:
				return MathUtil.RandomRange(m_num_a, m_num_b);
		}
		return 0;
	}

	/// <summary>
	/// Only FREEZE rows draw from num_a and num_b here; every other type returns 0.
	/// </summary>
	public int GetFreezeDeadRate(bool bTank = false)
	{
		MLConstantEnum.STATUS_ABNORMAL st_type = (MLConstantEnum.STATUS_ABNORMAL)type;
		switch (st_type)
		{
			case MLConstantEnum.STATUS_ABNORMAL.FREEZE:
				return MathUtil.RandomRange(m_num_a, m_num_b);
		}
		return 0;
	}

	/// <summary>
	/// Defined for the five GAS_ types only, again from num_a to num_b; others return 0.
	/// </summary>
	public int GetOccurRate(bool bTank = false)
	{
		MLConstantEnum.STATUS_ABNORMAL st_type = (MLConstantEnum.STATUS_ABNORMAL)type;
		switch (st_type)
		{
			case MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_POISON:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE:
				return MathUtil.RandomRange(m_num_a, m_num_b);
		}
		return 0;
	}

	/// <summary>
	/// Covers the same types and the same num_a to num_b range as GetOccurRate.
	/// </summary>
	public int GetOccurRateGas()
	{
		MLConstantEnum.STATUS_ABNORMAL st_type = (MLConstantEnum.STATUS_ABNORMAL)type;
		switch (st_type)
		{
			case MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_POISON:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE:
				return MathUtil.RandomRange(m_num_a, m_num_b);
		}
		return 0;
	}

	/// <summary>
	/// Picks the range by type: SLEEP, CONFUSE, FLAME and the GAS_ types use num_c to num_d,
	/// EXCLUDE uses num_a to num_b, and anything else gives 0. A FLAME row therefore damages from
	/// num_a and num_b but recovers from num_c and num_d.
	/// </summary>
	public int GetRecoverRate()
	{
		MLConstantEnum.STATUS_ABNORMAL st_type = (MLConstantEnum.STATUS_ABNORMAL)type;
		switch (st_type)
		{
			case MLConstantEnum.STATUS_ABNORMAL.SLEEP:
			case MLConstantEnum.STATUS_ABNORMAL.CONFUSE:
			case MLConstantEnum.STATUS_ABNORMAL.FLAME:
				return MathUtil.RandomRange(m_num_c, m_num_d);
			case MLConstantEnum.STATUS_ABNORMAL.EXCLUDE:
				return MathUtil.RandomRange(m_num_a, m_num_b);
			case MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_POISON:
			case MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE:
				return MathUtil.RandomRange(m_num_c, m_num_d);
		}
		return 0;
	}

	/// <summary>
	/// Joins all twelve fields in declaration order with commas and ends with a semicolon;
	/// string.Concat turns null strings into empty text, so a row with only id "a" and name "b" set
	/// gives "a,b,0,,,,0,0,0,0,0,0;".
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder buff = new StringBuilder();

		return buff.Append(string.Concat(m_battle_abnormal_id, ",", m_name, ",", m_type, ",", m_common_eff, ",", m_human_eff, ",", m_tank_eff, ",", m_num_a, ",", m_num_b, ",", m_num_c, ",", m_num_d, ",", m_is_apply_tank, ",", m_is_apply_character, ";")).ToString();
	}
}
