using System.Collections.Generic;

/** パラメータクラス.
 */
[System.Serializable]
public class NR_parts_user_custom : NR_Base_parts
{
	// メンバ変数.
	/// @cond
	private long m_user_id;	///< ユーザID
	private string m_name;	///< 名前
	/// @endcond

	// アクセサ.
	public long user_id{get{ return m_user_id;}}
	public string name{get{ return m_name;}}

	/** 読み込み.
		@param i_data 解析するデータ
		@return 成功したらtrue
	 */
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null) {
			return false;
		}

		// 解析.
		if(! _parse(ref m_user_id, i_Data, "user_id")){return false;}	// 解析
		// Only name is read with the extra true flag, while user_id is read without it.
		if(! _parse(ref m_name, i_Data, "name", true)){return false;}	// 解析

		return true;
	}
}
