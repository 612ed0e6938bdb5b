/*
 * Builds a user's parameter block and character list from a decoded dictionary, handing each
 * nested dictionary to the child type's own initialize. Both keys are optional. A key that is
 * present but has the wrong shape, or a child that fails, stops parsing with false.
 */
using System.Collections.Generic;

/** パラメータクラス.
 */
[System.Serializable]
public class NR_parts_user_custom2 : NR_Base_parts
{
	// メンバ変数.
	/// @cond
	private NR_parts_user_param m_user_param;	///< ユーザ・パラメータ
	private NR_parts_user_character[] m_user_character_list;	///< ユーザのキャラリスト
	/// @endcond

	// アクセサ.
	public NR_parts_user_param user_param{get{ return m_user_param;}}
	public NR_parts_user_character[] user_character_list{get{ return m_user_character_list;}}

	/** 読み込み.
		@param i_data 解析するデータ
		@return 成功したらtrue
	 */
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null) {
			return false;
		}

		// user_param
		if (i_Data.ContainsKey("user_param")) {
			// Unlike the list below, a null value is rejected here before GetType is called.
			if(i_Data["user_param"] == null || typeof(Dictionary<object, object>) != i_Data["user_param"].GetType()){
				return false;
			}
			m_user_param = new NR_parts_user_param();
			// user_param is parsed first, so it stays set even if the character list later fails.
			if(! m_user_param.initialize((Dictionary<object, object>)i_Data["user_param"])){
				return false;
			}
		}
		
		// user_character_list
		if (i_Data.ContainsKey("user_character_list")) {
			object[] work_array = null;
			// Same shape rules as elsewhere: an exact List<object> or an array, otherwise false.
			if (typeof(List<object>) == i_Data["user_character_list"].GetType()) {
				work_array = ((List<object>)i_Data["user_character_list"]).ToArray();
			} else if(i_Data["user_character_list"].GetType().IsArray) {
				work_array = (object[])i_Data["user_character_list"];
			}else{
				return false;
			}
			int array_num = work_array.Length;
			// Zero elements leave m_user_character_list null, the same as a missing key.
			if(0<array_num){
				m_user_character_list = new NR_parts_user_character[array_num];
				for(int i=0;i<array_num;++i){
					if(typeof(Dictionary<object, object>) != work_array[i].GetType()){
						return false;
					}
					m_user_character_list[i] = new NR_parts_user_character();
					if(! m_user_character_list[i].initialize((Dictionary<object, object>)work_array[i])){
						return false;
					}
				}
			}
		}

		return true;
	}
}
