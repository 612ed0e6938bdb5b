/*
 * Shared state for master-data indexes: a map from key to row position, a store of loaded assets
 * by name, and a comma separator.
 */
using System.Collections.Generic;
public class MasterDataIndex
{
	//全ての管理データのインデックス情報
	public Dictionary<string, int> index = new Dictionary<string, int>();
	public Dictionary<string, UnityEngine.Object> loadedStrage = new Dictionary<string, UnityEngine.Object>();
	
	//区切り文字
	protected char dataSpritMark = ',';
}
