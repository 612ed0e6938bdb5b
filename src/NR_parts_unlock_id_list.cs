/*
 * Fills unlock-related ID list strings, an array of rental tank entries and an optional friend
 * limit from a decoded key/value dictionary. initialize reads the fields in a fixed order and
 * stops at the first failure by returning false, so fields read before that point keep their new
 * values. Each rental tank entry is built by its own initialize, and one bad entry fails the whole
 * object.
 */
using System.Collections.Generic;

/** パラメータクラス.
 */
[System.Serializable]
public class NR_parts_unlock_id_list : NR_Base_parts
{
	// メンバ変数.
	private string m_map_id_list;	///< マップ.
	private string m_map_flag_id_list;	///< マップのフラグ.
	private string m_dungeon_detail_id_list;
	private string m_shop_item_id_list;	///< ショップのアイテムリスト
	private string m_guest_id_list;	///< ゲストのリスト
	private string m_talk_id_list;	///< トーク
	private string m_quest_id_list;	///< クエスト
	private string m_develop_id_list;	///< 開発
	/// <summary>
	/// Stays null when the key is missing or the list is empty; otherwise holds one entry per
	/// element.
	/// </summary>
	private NR_parts_mst_rental_tank[] m_rental_tank;
	/// <summary>
	/// The only nullable field here; it is read with the three-argument form of _parse.
	/// </summary>
	private int? m_friend_max;

	// アクセス関数.
	public string map_id_list{get{ return m_map_id_list;}}
	public string map_flag_id_list{get{ return m_map_flag_id_list;}}
	public string dungeon_detail_id_list{get{ return m_dungeon_detail_id_list;}}
	public string shop_item_id_list{get{ return m_shop_item_id_list;}}
	public string guest_id_list{get{ return m_guest_id_list;}}
	public string talk_id_list{get{ return m_talk_id_list;}}
	public string quest_id_list{get{ return m_quest_id_list;}}
	public string develop_id_list{get{ return m_develop_id_list;}}
	public NR_parts_mst_rental_tank[] rental_tank{get{ return m_rental_tank;}}
	public int? friend_max{get{ return m_friend_max;}}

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
		if (!_parse(ref m_map_id_list, i_Data, "map_id_list", false)) {
			return false;
		}	// 解析
		if (!_parse(ref m_map_flag_id_list, i_Data, "map_flag_id_list", false)) {
			return false;
		}	// 解析
		if (!_parse(ref m_dungeon_detail_id_list, i_Data, "dungeon_detail_id_list", false)) {
			return false;
		}	// 解析
		if (!_parse(ref m_shop_item_id_list, i_Data, "shop_item_id_list", false)) {
			return false;
		}	// 解析
		if (!_parse(ref m_guest_id_list, i_Data, "guest_id_list", false)) {
			return false;
		}	// 解析
		if (!_parse(ref m_talk_id_list, i_Data, "talk_id_list", false)) {
			return false;
		}	// 解析
		if (!_parse(ref m_quest_id_list, i_Data, "quest_id_list", false)) {
			return false;
		}	// 解析
		if (!_parse(ref m_develop_id_list, i_Data, "develop_id_list", false)) {
			return false;
		}	// 解析
		// mst_rental_tank
		if (i_Data.ContainsKey("rental_tank")) {
			object[] work_array = null;
			// Only an exact List<object> or an array is accepted; any other value, such as a
			// single dictionary, makes initialize return false.
			if (typeof(List<object>) == i_Data["rental_tank"].GetType()) {
				work_array = ((List<object>)i_Data["rental_tank"]).ToArray();
			} else if(i_Data["rental_tank"].GetType().IsArray) {
				work_array = (object[])i_Data["rental_tank"];
			}else{
				return false;
			}
			int array_num = work_array.Length;
			// An empty list allocates nothing, so callers see null for both a missing key and an
			// empty list.
			if(0<array_num){
				m_rental_tank = new NR_parts_mst_rental_tank[array_num];
				for(int i=0;i<array_num;++i){
					// Requires exactly Dictionary<object, object>; a derived dictionary type also
					// fails this comparison.
					if(typeof(Dictionary<object, object>) != work_array[i].GetType()){
						return false;
					}
					m_rental_tank[i] = new NR_parts_mst_rental_tank();
					// On failure the array keeps the entries already built, and later slots stay
					// null.
					if(! m_rental_tank[i].initialize((Dictionary<object, object>)work_array[i])){
						return false;
					}
				}
			}
		}
		// Read after the tank list, so a failing tank entry leaves friend_max unread.
		if (!_parse(ref m_friend_max, i_Data, "friend_max")) {
			return false;
		}	// 解析

		return true;
	}
}
