/*
 * Describes a user's team: IDs, slot number, name, leader and member soldier and tank IDs, a
 * helper flag and a helper tank ID. Each field is stored masked with its own scheme (plain
 * complement, XOR with a constant, or complement of an XOR) and unmasked on every read. initialize
 * fills the fields in declaration order from a dictionary. getCombinationData then flattens the
 * decoded values into one comma-separated record ending in a semicolon.
 */
using System.Collections.Generic;

[System.Serializable()]
public class NR_parts_user_team : NR_Base_parts
{
	long m_user_team_id_masked;
	/// <summary>
	/// Plain complement: an ID of 10 is held as -11. The unassigned default of 0 reads back as -1.
	/// </summary>
	long user_team_id_value { get { return ~m_user_team_id_masked; } set { m_user_team_id_masked = ~value; } }
	long m_user_team_id { get { return user_team_id_value; } set { user_team_id_value = value; } } //!< ユーザチーム管理ID
	public long user_team_id { get { return user_team_id_value; } }
	long m_user_id_masked;
	/// <summary>
	/// The setter stores K ^ ~v, and the getter undoes it with ~(K ^ stored).
	/// </summary>
	long user_id_value { get { return ~(232920147L ^ m_user_id_masked); } set { m_user_id_masked = 232920147L ^ ~value; } }
	long m_user_id { get { return user_id_value; } set { user_id_value = value; } } //!< ユーザーID
	public long user_id { get { return user_id_value; } }
	int m_no_masked;
	int no_value { get { return ~(2127498170 ^ m_no_masked); } set { m_no_masked = 2127498170 ^ ~value; } }
	int m_no { get { return no_value; } set { no_value = value; } } //!< 番号
	public int no { get { return no_value; } }
	string m_name_masked;
	string name_value { get { return m_name_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_name_masked)) : null; } set { m_name_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_name { get { return name_value; } set { name_value = value; } } //!< 名前
	public string name { get { return name_value;} }
	/// <summary>
	/// The initializer -1 is the complement of 0, so this ID reads as 0 on a new object.
	/// </summary>
	long m_leader_user_character_id_masked = -1L;
	long leader_user_character_id_value { get { return ~m_leader_user_character_id_masked; } set { m_leader_user_character_id_masked = ~value; } }
	long m_leader_user_character_id { get { return leader_user_character_id_value; } set { leader_user_character_id_value = value; } } //!< 兵士：リーダー
	public long leader_user_character_id { get { return leader_user_character_id_value; } }
	/// <summary>
	/// The masked initial value equals the XOR constant, and X ^ X is 0, so the decoded default is
	/// 0.
	/// </summary>
	long m_leader_user_tank_id_masked = -538716955L;
	long leader_user_tank_id_value { get { return -538716955L ^ m_leader_user_tank_id_masked; } set { m_leader_user_tank_id_masked = -538716955L ^ value; } }
	long m_leader_user_tank_id { get { return leader_user_tank_id_value; } set { leader_user_tank_id_value = value; } } //!< 戦車：リーダー
	public long leader_user_tank_id { get { return leader_user_tank_id_value; } }
	/// <summary>
	/// The initializer is the complement of the XOR constant, which makes K ^ stored all ones.
	/// Complementing that gives 0, so this field also starts at 0. The helper fields below work the
	/// same way.
	/// </summary>
	long m_member1_user_character_id_masked = -1119072572L;
	long member1_user_character_id_value { get { return ~(1119072571L ^ m_member1_user_character_id_masked); } set { m_member1_user_character_id_masked = 1119072571L ^ ~value; } }
	long m_member1_user_character_id { get { return member1_user_character_id_value; } set { member1_user_character_id_value = value; } } //!< 兵士：メンバー１
	public long member1_user_character_id { get { return member1_user_character_id_value; } }
	long m_member1_user_tank_id_masked = -1L;
	long member1_user_tank_id_value { get { return ~m_member1_user_tank_id_masked; } set { m_member1_user_tank_id_masked = ~value; } }
	long m_member1_user_tank_id { get { return member1_user_tank_id_value; } set { member1_user_tank_id_value = value; } } //!< 戦車：メンバー１
	public long member1_user_tank_id { get { return member1_user_tank_id_value; } }
	long m_member2_user_character_id_masked = -1L;
	long member2_user_character_id_value { get { return ~m_member2_user_character_id_masked; } set { m_member2_user_character_id_masked = ~value; } }
	long m_member2_user_character_id { get { return member2_user_character_id_value; } set { member2_user_character_id_value = value; } } //!< 兵士：メンバー２
	public long member2_user_character_id { get { return member2_user_character_id_value; } }
	/// <summary>
	/// The initializer equals the XOR constant, so the decoded default is 0.
	/// </summary>
	long m_member2_user_tank_id_masked = 550826217L;
	long member2_user_tank_id_value { get { return 550826217L ^ m_member2_user_tank_id_masked; } set { m_member2_user_tank_id_masked = 550826217L ^ value; } }
	long m_member2_user_tank_id { get { return member2_user_tank_id_value; } set { member2_user_tank_id_value = value; } } //!< 戦車：メンバー２
	public long member2_user_tank_id { get { return member2_user_tank_id_value; } }
	int m_helper_flag_masked = -1789510193;
	int helper_flag_value { get { return ~(1789510192 ^ m_helper_flag_masked); } set { m_helper_flag_masked = 1789510192 ^ ~value; } }
	int m_helper_flag { get { return helper_flag_value; } set { helper_flag_value = value; } } //!< ヘルプユーザ使用フラグ
	public int helper_flag { get { return helper_flag_value; } }
	long m_helper_user_tank_id_masked = 639296150L;
	long helper_user_tank_id_value { get { return ~(-639296151L ^ m_helper_user_tank_id_masked); } set { m_helper_user_tank_id_masked = -639296151L ^ ~value; } }
	long m_helper_user_tank_id { get { return helper_user_tank_id_value; } set { helper_user_tank_id_value = value; } } //!< ヘルプユーザ戦車ID
	public long helper_user_tank_id { get { return helper_user_tank_id_value; } }
	/// <summary>
	/// Parses twelve keys in declaration order and returns false at the first rejected one. Fields
	/// before that point keep their new values. Each field starts from its decoded default, 0 for
	/// the slot fields, before _parse is given the work copy.
	/// </summary>
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		long user_team_id_work = m_user_team_id;
		if(_parse(ref user_team_id_work, i_Data, "user_team_id", false) == false) {return false;}
		m_user_team_id = user_team_id_work;
		long user_id_work = m_user_id;
		if(_parse(ref user_id_work, i_Data, "user_id", false) == false) {return false;}
		m_user_id = user_id_work;
		int no_work = m_no;
		if(_parse(ref no_work, i_Data, "no", false) == false) {return false;}
		m_no = no_work;
		string name_work = m_name;
		if(_parse(ref name_work, i_Data, "name", true) == false) {return false;}
		m_name = name_work;
		long leader_user_character_id_work = m_leader_user_character_id;
		if(_parse(ref leader_user_character_id_work, i_Data, "leader_user_character_id", false) == false) {return false;}
		m_leader_user_character_id = leader_user_character_id_work;
		long leader_user_tank_id_work = m_leader_user_tank_id;
		if(_parse(ref leader_user_tank_id_work, i_Data, "leader_user_tank_id", false) == false) {return false;}
		m_leader_user_tank_id = leader_user_tank_id_work;
		long member1_user_character_id_work = m_member1_user_character_id;
		if(_parse(ref member1_user_character_id_work, i_Data, "member1_user_character_id", false) == false) {return false;}
		m_member1_user_character_id = member1_user_character_id_work;
		long member1_user_tank_id_work = m_member1_user_tank_id;
		if(_parse(ref member1_user_tank_id_work, i_Data, "member1_user_tank_id", false) == false) {return false;}
		m_member1_user_tank_id = member1_user_tank_id_work;
		long member2_user_character_id_work = m_member2_user_character_id;
		if(_parse(ref member2_user_character_id_work, i_Data, "member2_user_character_id", false) == false) {return false;}
		m_member2_user_character_id = member2_user_character_id_work;
		long member2_user_tank_id_work = m_member2_user_tank_id;
		if(_parse(ref member2_user_tank_id_work, i_Data, "member2_user_tank_id", false) == false) {return false;}
		m_member2_user_tank_id = member2_user_tank_id_work;
		int helper_flag_work = m_helper_flag;
		if(_parse(ref helper_flag_work, i_Data, "helper_flag", false) == false) {return false;}
		m_helper_flag = helper_flag_work;
		long helper_user_tank_id_work = m_helper_user_tank_id;
		if(_parse(ref helper_user_tank_id_work, i_Data, "helper_user_tank_id", false) == false) {return false;}
		m_helper_user_tank_id = helper_user_tank_id_work;
		return true;
	}
	/// <summary>
	/// Reads every field through its decoding property. The output therefore contains plain values,
	/// never the masked ones.
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Fields are joined with commas in declaration order, and a semicolon ends the record. For
		// example, team 1, user 2, no 3, name "A" and zeros elsewhere give
		// "1,2,3,A,0,0,0,0,0,0,0,0;". A null name adds nothing between its two commas.
		sb.Append(user_team_id_value+","+user_id_value+","+no_value+","+name_value+","+leader_user_character_id_value+","+leader_user_tank_id_value+","+member1_user_character_id_value+","+member1_user_tank_id_value+","+member2_user_character_id_value+","+member2_user_tank_id_value+","+helper_flag_value+","+helper_user_tank_id_value+";");
		return sb.ToString();
	}
}
