using UnityEngine;

/// <summary>
/// ソートデータ.
/// </summary>
public class SortData
{
	/// <summary>
	/// 並び替え基準コード
	/// </summary>
	public int SortTypeCode;
	/// <summary>
	/// 昇順・降順コード
	/// </summary>
	public int SortUpBotCode;
}
