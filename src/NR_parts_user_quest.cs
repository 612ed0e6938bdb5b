/*
 * Holds one user quest row taken from a dictionary. Each column is kept in a masked backing field
 * and exposed through a read-only property. Integer and long columns are stored XORed with a
 * constant, sometimes also bit-complemented, and string columns are stored as Base64 of their
 * UTF-8 bytes. initialize is the only code here that writes the columns: it fills them in a fixed
 * order through the base class's _parse and stops at the first failure. master_data looks up the
 * master quest for quest_id on first use, and getCombinationData turns the decoded row into one
 * comma-joined record ending in a semicolon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// クエスト(ユーザー)パーツ
/// </summary>
[System.Serializable]
public class NR_parts_user_quest : NR_Base_parts
{
	/// <summary>
	/// クエスト(ユーザー)ID(t_user_quest.user_quest_id)
	/// </summary>
	long m_user_quest_id{ get{ return secure_user_quest_id; } set{ secure_user_quest_id = value; } } long secure_user_quest_id { get { return -1481580952L ^ enc_user_quest_id; } set { enc_user_quest_id = -1481580952L ^ value; } } long enc_user_quest_id;
	/// <summary>
	/// A read goes from m_user_quest_id through secure_user_quest_id to enc_user_quest_id, where
	/// the value sits XORed with a constant. XOR with the same constant on the way back restores
	/// it, so storing 7 and reading returns 7.
	/// </summary>
	public long user_quest_id{ get { return m_user_quest_id; } }

	/// <summary>
	/// ユーザーID(t_user_quest.user_id)
	/// </summary>
	long m_user_id{ get{ return secure_user_id; } set{ secure_user_id = value; } } long secure_user_id { get { return ~(-798182672L ^ enc_user_id); } set { enc_user_id = -798182672L ^ ~value; } } long enc_user_id;
	/// <summary>
	/// This column adds a complement: the setter stores constant ^ ~value and the getter returns
	/// ~(constant ^ stored). The two steps cancel, so the original value comes back.
	/// </summary>
	public long user_id{ get { return m_user_id; } }

	/// <summary>
	/// 種別(t_user_quest.quest_type)
	/// </summary>
	int m_quest_type{ get{ return secure_quest_type; } set{ secure_quest_type = value; } } int secure_quest_type { get { return -1576988127 ^ enc_quest_type; } set { enc_quest_type = -1576988127 ^ value; } } int enc_quest_type;
	/// <summary>
	/// 1:高難易度
	/// 2:イベントクエスト
	/// 3:サポート
	/// 4:新マップ解放
	/// 5:新イベント解放
	/// </summary>
	public int quest_type{ get { return m_quest_type; } }

	/// <summary>
	/// クエストID(t_user_quest.quest_id)
	/// </summary>
	string m_quest_id{ get{ return secure_quest_id; } set{ secure_quest_id = value; } } string secure_quest_id { get { return enc_quest_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_quest_id)) : null; } set { enc_quest_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } } string enc_quest_id;
	/// <summary>
	/// A null id is stored as null and read back as null. Any other string goes through UTF-8 and
	/// Base64 on each set and get, so every read decodes afresh.
	/// </summary>
	public string quest_id{ get { return m_quest_id; } }

	/// <summary>
	/// 解放日時(t_user_quest.quest_date)
	/// </summary>
	string m_quest_date{ get{ return secure_quest_date; } set{ secure_quest_date = value; } } string secure_quest_date { get { return enc_quest_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_quest_date)) : null; } set { enc_quest_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } } string enc_quest_date;
	/// <summary>
	/// initialize parses quest_date with an extra false argument, the only column in this class
	/// read that way.
	/// </summary>
	public string quest_date{ get { return m_quest_date; } }

	/// <summary>
	/// 解放条件(t_user_quest.open_unlock)
	/// </summary>
	int m_open_unlock{ get{ return secure_open_unlock; } set{ secure_open_unlock = value; } } int secure_open_unlock { get { return ~(-1952033451 ^ enc_open_unlock); } set { enc_open_unlock = -1952033451 ^ ~value; } } int enc_open_unlock = 1952033450;
	/// <summary>
	/// The initializer makes the default read as 0. -1952033451 is ~1952033450, so the XOR gives ~x
	/// ^ x = -1, and ~(-1) = 0.
	/// </summary>
	public int open_unlock{ get { return m_open_unlock; } }

	/// <summary>
	/// 解放(条件?)(t_user_quest.open_sub_unlock)
	/// </summary>
	int m_open_sub_unlock{ get{ return secure_open_sub_unlock; } set{ secure_open_sub_unlock = value; } } int secure_open_sub_unlock { get { return -1850010935 ^ enc_open_sub_unlock; } set { enc_open_sub_unlock = -1850010935 ^ value; } } int enc_open_sub_unlock = -1850010935;
	/// <summary>
	/// enc starts equal to the constant, so an unset value decodes as constant ^ constant = 0.
	/// </summary>
	public int open_sub_unlock{ get { return m_open_sub_unlock; } }

	/// <summary>
	/// 受取条件(t_user_quest.receive_unlock)
	/// </summary>
	int m_receive_unlock{ get{ return secure_receive_unlock; } set{ secure_receive_unlock = value; } } int secure_receive_unlock { get { return -277370534 ^ enc_receive_unlock; } set { enc_receive_unlock = -277370534 ^ value; } } int enc_receive_unlock = -277370534;
	/// <summary>
	/// Same default as open_sub_unlock: the stored value equals the key, so it reads as 0 until
	/// initialize sets it.
	/// </summary>
	public int receive_unlock{ get { return m_receive_unlock; } }

	/// <summary>
	/// 受取(条件?)(t_user_quest.receive_sub_unlock)
	/// </summary>
	int m_receive_sub_unlock{ get{ return secure_receive_sub_unlock; } set{ secure_receive_sub_unlock = value; } } int secure_receive_sub_unlock { get { return ~(434279620 ^ enc_receive_sub_unlock); } set { enc_receive_sub_unlock = 434279620 ^ ~value; } } int enc_receive_sub_unlock = -434279621;
	/// <summary>
	/// -434279621 is ~434279620, so the XOR yields -1 and the outer complement gives a default of
	/// 0. status and is_check are set up the same way.
	/// </summary>
	public int receive_sub_unlock{ get { return m_receive_sub_unlock; } }

	/// <summary>
	/// ステータス(t_user_quest.status)
	/// </summary>
	int m_status{ get{ return secure_status; } set{ secure_status = value; } } int secure_status { get { return ~(2085642667 ^ enc_status); } set { enc_status = 2085642667 ^ ~value; } } int enc_status = -2085642668;
	/// <summary>
	/// ステータス：1以外ならロック状態
	/// </summary>
	public int status{ get { return m_status; } }

	/// <summary>
	/// 進行度(t_user_quest.progress)
	/// </summary>
	int m_progress{ get{ return secure_progress; } set{ secure_progress = value; } } int secure_progress { get { return ~enc_progress; } set { enc_progress = ~value; } } int enc_progress = -1;
	/// <summary>
	/// progress is stored only as its complement, so enc = -1 gives a default of ~(-1) = 0.
	/// clear_count below works the same way.
	/// </summary>
	public int progress{ get { return m_progress; } }

	/// <summary>
	/// 確認フラグ(t_user_quest.is_check)
	/// </summary>
	int m_is_check{ get{ return secure_is_check; } set{ secure_is_check = value; } } int secure_is_check { get { return ~(-1442213811 ^ enc_is_check); } set { enc_is_check = -1442213811 ^ ~value; } } int enc_is_check = 1442213810;
	/// <summary>
	/// -1:未確認
	/// </summary>
	public int is_check{ get { return m_is_check; } }

	/// <summary>
	/// クエストクリア回数(t_user_quest.clear_count)
	/// </summary>
	int m_clear_count{ get{ return secure_clear_count; } set{ secure_clear_count = value; } } int secure_clear_count { get { return ~enc_clear_count; } set { enc_clear_count = ~value; } } int enc_clear_count = -1;
	/// <summary>
	/// Complement-only like progress, and starts at 0 through the -1 initializer.
	/// </summary>
	public int clear_count{ get { return m_clear_count; } }

	/// <summary>
	/// データセット
	/// </summary>
	/// <param name="i_data"></param>
	/// <returns></returns>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary fails before any field is touched, so the object keeps its previous
		// values.
		if(i_Data == null)
		{
			return false;
		}

		// クエスト(ユーザー)ID
		long user_quest_id_tmp = secure_user_quest_id;
		// The temp starts from the current decoded value and _parse gets it by ref, so whatever it
		// leaves there is written back. On false the method returns at once: columns parsed
		// earlier are already updated and later ones keep their old values.
		if(!_parse(ref user_quest_id_tmp, i_Data, "user_quest_id"))
		{
			return false;
		}
		// Assigning through secure_ re-encodes the value into enc_. The same parse-then-store step
		// repeats for each column below.
		secure_user_quest_id = user_quest_id_tmp;
		// ユーザーID
		long user_id_tmp = secure_user_id;
		if(!_parse(ref user_id_tmp, i_Data, "user_id"))
		{
			return false;
		}
		secure_user_id = user_id_tmp;
		// 種別
		int quest_type_tmp = secure_quest_type;
		if(!_parse(ref quest_type_tmp, i_Data, "quest_type"))
		{
			return false;
		}
		secure_quest_type = quest_type_tmp;
		// クエストID
		string quest_id_tmp = secure_quest_id;
		if(!_parse(ref quest_id_tmp, i_Data, "quest_id"))
		{
			return false;
		}
		secure_quest_id = quest_id_tmp;
		// 解放日時
		string quest_date_tmp = secure_quest_date;
		// Unlike quest_id above, this call passes false as a fourth argument.
		if(!_parse(ref quest_date_tmp, i_Data, "quest_date", false))
		{
			return false;
		}
		secure_quest_date = quest_date_tmp;
		// 解放条件
		int open_unlock_tmp = secure_open_unlock;
		if(!_parse(ref open_unlock_tmp, i_Data, "open_unlock"))
		{
			return false;
		}
		secure_open_unlock = open_unlock_tmp;
		// 解放(条件?)
		int open_sub_unlock_tmp = secure_open_sub_unlock;
		if(!_parse(ref open_sub_unlock_tmp, i_Data, "open_sub_unlock"))
		{
			return false;
		}
		secure_open_sub_unlock = open_sub_unlock_tmp;
		// 受取条件
		int receive_unlock_tmp = secure_receive_unlock;
		if(!_parse(ref receive_unlock_tmp, i_Data, "receive_unlock"))
		{
			return false;
		}
		secure_receive_unlock = receive_unlock_tmp;
		// 受取(条件?)
		int receive_sub_unlock_tmp = secure_receive_sub_unlock;
		if(!_parse(ref receive_sub_unlock_tmp, i_Data, "receive_sub_unlock"))
		{
			return false;
		}
		secure_receive_sub_unlock = receive_sub_unlock_tmp;
		// ステータス
		int status_tmp = secure_status;
		if(!_parse(ref status_tmp, i_Data, "status"))
		{
			return false;
		}
		secure_status = status_tmp;
		// 進行度
		int progress_tmp = secure_progress;
		if(!_parse(ref progress_tmp, i_Data, "progress"))
		{
			return false;
		}
		secure_progress = progress_tmp;
		// 確認フラグ
		int is_check_tmp = secure_is_check;
		if(!_parse(ref is_check_tmp, i_Data, "is_check"))
		{
			return false;
		}
		secure_is_check = is_check_tmp;
		// クエストクリア回数
		int clear_count_tmp = secure_clear_count;
		if(!_parse(ref clear_count_tmp, i_Data, "clear_count"))
		{
			return false;
		}
		secure_clear_count = clear_count_tmp;
		// true only after all thirteen columns were parsed and stored.
		return true;
	}

	/// <summary>
	/// マスタデータ
	/// </summary>
	public NR_parts_mst_quest master_data
	{
		get 
		{ 
			// The lookup result is cached only when it is non-null, so a missing master entry is
			// looked up again on every access.
			if (m_master_data == null)
			{
				// Keyed by the decoded quest_id, with true as the second argument.
				m_master_data = Global.param.master.GetMstQuestData(quest_id, true);
			}
			return m_master_data; 
		}
	}
	private NR_parts_mst_quest m_master_data;

	/// <summary>
	/// 結合データ取得
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		// string.Concat prints a null string as empty. With ids 5 and 12, type 2 and quest_id q1,
		// the record starts "5,12,2,q1," and has thirteen fields ending with ";".
		return sb.Append(string.Concat(new object[]{secure_user_quest_id,",",secure_user_id,",",secure_quest_type,",",secure_quest_id,",",secure_quest_date,",",secure_open_unlock,",",secure_open_sub_unlock,",",secure_receive_unlock,",",secure_receive_sub_unlock,",",secure_status,",",secure_progress,",",secure_is_check,",",secure_clear_count,";"})).ToString();
	}
}
