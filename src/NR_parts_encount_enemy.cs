/*
 * Holds one enemy entry of an encounter: its number, ID, group, level and encounter pattern ID.
 * initialize fills the fields from a response dictionary. Outside code can read each value, but
 * only this class writes them, through the private m_ properties. The static helpers build entries
 * and turn them back into hashtables, and an array becomes a table keyed by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;



/// <summary>
/// NR parts_encount_enemy.
/// </summary>
[Serializable]
public class NR_parts_encount_enemy : NR_Base_parts
{
	/// <summary>
	/// Backing fields; each is read by a public getter and written only by the private m_ property
	/// of the same name.
	/// </summary>
	private int _enemy_no;
	private string _enemy_id;
	private int _group_id;
	private int _enemy_lv;
	private string _encount_pattern_id;

	// エネミーNO
	private int m_enemy_no
	{
		get{ return this._enemy_no; }
		set{ this._enemy_no = value; }
	}
	public int enemy_no
	{
		get{ return this._enemy_no; }
	}

	// エネミーID
	private string m_enemy_id
	{
		get{ return _enemy_id; }
		set{ _enemy_id = value; }
	}
	public string enemy_id
	{
		get{ return this._enemy_id; }
	}

	// グループID
	private int m_group_id
	{
		get{ return this._group_id; }
		set{ this._group_id = value; }
	}
	public int group_id
	{
		get{ return this._group_id; }
	}

	// エネミーレベル
	private int m_enemy_lv
	{
		get{ return this._enemy_lv; }
		set{ this._enemy_lv = value; }
	}
	public int enemy_lv
	{
		get{ return this._enemy_lv; }
	}

	// エンカウントパターンID
	private string m_encount_pattern_id
	{
		get{ return this._encount_pattern_id; }
		set{ this._encount_pattern_id = value; }
	}
	public string encount_pattern_id
	{
		get{ return this._encount_pattern_id; }
	}

	#region コンストラクタ
	/// <summary>
	/// Initializes a new instance of the <see cref="NR_parts_encount_enemy"/> class.
	/// </summary>
	public NR_parts_encount_enemy()
	{
	}
	#endregion

	#region 開発用のデータ生成メソッド
	/// <summary>
	/// Creates the dummy data.
	/// </summary>
	/// <param name="i_mst_enmey_id">Enemy identifier.</param>
	/// <param name="i_group_id">Group identifier.</param>
	/// <param name="i_lv">Level.</param>
	[Obsolete("開発時限定。通信実装したら削除予定")]
	public static NR_parts_encount_enemy CreateDummyData( string i_mst_enmey_id, int i_group_id, int i_lv )
	{
		// Only enemy ID, group and level are set here; enemy_no stays 0 and encount_pattern_id
		// stays null.
		NR_parts_encount_enemy tReturnData = new NR_parts_encount_enemy();
		tReturnData.m_enemy_id = i_mst_enmey_id;
		tReturnData.m_group_id = i_group_id;
		tReturnData.m_enemy_lv = i_lv;
		
		return tReturnData;
	}
	/// <summary>
	/// Converts to a hashtable.
	/// </summary>
	/// <returns>The hashtable.</returns>
	public Hashtable ConvertHashtable()
	{
		Hashtable l_hashtable = new Hashtable();


		// Only these three keys are written; enemy_no and encount_pattern_id are not part of the
		// table.
		l_hashtable.Add("enemy_id", m_enemy_id);
		l_hashtable.Add("group_id", m_group_id);
		l_hashtable.Add("enemy_lv", m_enemy_lv);


		return l_hashtable;
	}
	/// <summary>
	/// Converts the array to a hashtable.
	/// </summary>
	/// <returns>The hashtable.</returns>
	public static Hashtable ConvertHashtableArray(NR_parts_encount_enemy[] i_data)
	{
		int		i	= 0;

		Hashtable l_hashtable = new Hashtable();

		foreach( NR_parts_encount_enemy enemy in i_data ) 
		{
			// Keys are boxed ints counted from 0 in array order, so an array of three entries
			// gives keys 0, 1 and 2, each mapping to that entry's own three-key table.
			l_hashtable.Add( i, enemy.ConvertHashtable() );
			i++;
		}

		return l_hashtable;
	}
	#endregion
	
	public override bool initialize( Dictionary<object, object> i_Data )
	{
		if( i_Data == null )
			return false;
		
		// Each field follows the same steps: copy the current value, let _parse update the copy
		// from its key, and store it only on success. A false result returns at once, so fields
		// parsed earlier keep their new values while later ones stay as they were.
		int l_enemy_no = this.m_enemy_no;
		if( this._parse(ref l_enemy_no, i_Data, "enemy_no" ) == false ) return false;
		this.m_enemy_no = l_enemy_no;
		string l_enemy_id = this.m_enemy_id;
		if( this._parse(ref l_enemy_id, i_Data, "enemy_id", true ) == false ) return false;
		this.m_enemy_id = l_enemy_id;
		int l_group_id = this.m_group_id;
		if( this._parse(ref l_group_id, i_Data, "group_id" ) == false ) return false;
		this.m_group_id = l_group_id;
		int l_enemy_lv = this.m_enemy_lv;
		if( this._parse(ref l_enemy_lv, i_Data, "enemy_lv" ) == false ) return false;
		this.m_enemy_lv = l_enemy_lv;
		string l_encount_pattern_id = this.m_encount_pattern_id;
		if( this._parse(ref l_encount_pattern_id, i_Data, "encount_pattern_id", true ) == false ) return false;
		this.m_encount_pattern_id = l_encount_pattern_id;
		
		return	true;
	}
}
