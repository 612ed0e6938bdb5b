
public class GarageParam
{
	public UserItemParam sel_item = null;		// 現在選択アイテムがあれば
	public UserItemParam sel_item2= null;		// 選択中アイテム2
	public int line_no = 0;						// 開く列
	public int develop_type = 0;				// 開発系行動区分
	public bool is_start_working = false;		// 開発開始ならtrue

	/// <summary>
	/// Set from the top panel's cost when the transfer is confirmed.
	/// </summary>
	public int gold;							// 移植パネルのゴールドコスト

	public string item_json = null;				// 開発シーン遷移で渡す保持アイテムjson
}
