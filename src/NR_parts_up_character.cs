using System.Collections.Generic;

/** パラメータクラス.
 */
[System.Serializable]
public class NR_parts_up_character : NR_Base_parts
{
	// メンバ変数.
	/// @cond
	private int m_user_character_id;	///< ユーザ・キャラクタID
	private int m_get_exp;	///< つかったキャラクターの経験値
	private int m_up_level;	///< at:up_level
	/// @endcond

	// アクセサ.
	public int user_character_id{get{ return m_user_character_id;}}
	public int get_exp{get{ return m_get_exp;}}
	public int up_level{get{ return m_up_level;}}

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
		if (!_parse(ref m_user_character_id, i_Data, "user_character_id")) {
			return false;
		}	// 解析
		if (!_parse(ref m_get_exp, i_Data, "get_exp")) {
			return false;
		}	// 解析
		if (!_parse(ref m_up_level, i_Data, "up_level")) {
			return false;
		}	// 解析

		return true;
	}
}
