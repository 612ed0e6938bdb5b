/*
 * Stores clothes model rows and maps each clothesModelId to that row's position in datas for
 * GetData. SetEntity replaces all rows and the index, and a repeated id points to the later row.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClothesModelIndex : MasterDataIndex
{

	public List<ClothesModelData> datas
		= new List<ClothesModelData>();

  /// <summary>
  /// Returns null when the id is unknown.
  /// </summary>
  public ClothesModelData GetData(string clothesModelId)
  {
    ClothesModelData data = null;
    if(index.ContainsKey(clothesModelId)) {
      int tableIndex = index[ clothesModelId ];
      if(tableIndex <= datas.Count) {
        data = datas[ tableIndex ];
      }
    }
    return data;
  }

  enum DataColumn
  {
    clothesType,
    clothesModelId,
    modelName,
    dataPath,
  }

  public void SetEntity(List<Entity_clothesModelData.Param> inList)
  {
    int leng = inList.Count;

    // Clearing first keeps each stored position equal to i, so the index stays in step with datas.
    datas.Clear();
    index.Clear();

    for(int i = 0; i < leng; i++) {

      ClothesModelData d = new ClothesModelData();

      // clothesType is set only when the text names a defined CLOTHES_TYPE_CODE member; it is
      // stored as that member's integer value.
      if(System.Enum.IsDefined(typeof(AvatarDataUtil.CLOTHES_TYPE_CODE), inList[i].clothesType)) {
        d.clothesType = (int)System.Enum.Parse(typeof(AvatarDataUtil.CLOTHES_TYPE_CODE), inList[i].clothesType);
      }

      d.clothesModelId = inList[i].clothesModelId;
      d.modelName = inList[i].modelName;
      d.dataPath = inList[i].dataPath;

      datas.Add(d);
      index[ d.clothesModelId ] = i;
    }

  }

	public void AddEntity(string[] text)
	{
		int leng = text.Length;

		int i = 0;

		for(; i < leng; i++) {

			if(string.IsNullOrEmpty(text[ i ])) {
				continue;
			}

			ClothesModelData d = new ClothesModelData();

			string[] col = text[ i ].Split(dataSpritMark);
			int max = col.Length;
			string str = string.Empty;
			for(int j = 0; j < max; j++) {
				float fs = 0;
				
				switch((DataColumn)j) {
				case DataColumn.clothesType: // 種類.
					break;
				case DataColumn.clothesModelId: // 車種モデルID.
					break;
				case DataColumn.modelName: // モデル名.
					break;
				case DataColumn.dataPath: // データパス.
					break;

				default:
					continue;

				}

			}

		}

	}

}
