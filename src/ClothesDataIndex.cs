/*
 * Holds clothes rows loaded by SetEntity and hands out ClothesData for an armor item and a body
 * type. Both GetData(id, body) overloads find the armor master record, from the user's owned armor
 * or straight from master data. They pick the model id column for the body type and pass it to the
 * shared overload. That overload combines the stored row with the master record, or, when the
 * model id is unknown, builds a fresh ClothesData from the master record. User-owned results take
 * the user's armor id.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClothesDataIndex : MasterDataIndex
{

  public List<ClothesData> datas = new List<ClothesData>();

  public ClothesModelIndex clothesModelIndex = null;

  /// <summary>
  /// Returns null when the user does not own this armor id. A body value not handled by the switch
  /// leaves clothesId empty, which sends the request down the fallback path.
  /// </summary>
  public ClothesData GetData(long id, int body)
  {
    NR_parts_user_character_armor userData = Global.param.user.GetUserCharacterArmorData(id, false);

    // ユーザー所持.
    if(null == userData) {
      return null;
    }

    NR_parts_mst_character_armor mstData = userData.master_data;

    // clothesIdは各種.
    string clothesId = string.Empty;
    switch(body) {
    case (int)MLConstantEnum.AVATAR_BODY_TYPE.AB: clothesId = mstData.model_ab; break; // 女性上.
    case (int)MLConstantEnum.AVATAR_BODY_TYPE.AG: clothesId = mstData.model_ag; break; // 男性上.
    case (int)MLConstantEnum.AVATAR_BODY_TYPE.AJ: clothesId = mstData.model_aj; break; // 女性下.
    case (int)MLConstantEnum.AVATAR_BODY_TYPE.AL: clothesId = mstData.model_al; break; // 男性下.
    case (int)MLConstantEnum.AVATAR_BODY_TYPE.AM: clothesId = mstData.model_am; break;
    }

    // Casts the body int to its enum name, so the AB value gives "AB"; an undefined value gives
    // its number as text.
    string bodyType
        =((MLConstantEnum.AVATAR_BODY_TYPE)body).ToString();

    return GetData(clothesId, mstData, bodyType, userData);
  }

  /// <summary>
  /// Looks up master data only, so no user armor id is applied to the result.
  /// </summary>
  public ClothesData GetData(string id, int body)
  {
    NR_parts_mst_character_armor mstData = Global.param.master.GetMstCharacterArmorData(id, false);
    if(null == mstData) {
      return null;
    }
    // clothesIdは各種.
    string clothesId = string.Empty;
    switch(body) {
    case (int)MLConstantEnum.AVATAR_BODY_TYPE.AB: clothesId = mstData.model_ab; break; // 女性上.
    case (int)MLConstantEnum.AVATAR_BODY_TYPE.AG: clothesId = mstData.model_ag; break; // 男性上.
    case (int)MLConstantEnum.AVATAR_BODY_TYPE.AJ: clothesId = mstData.model_aj; break; // 女性下.
    case (int)MLConstantEnum.AVATAR_BODY_TYPE.AL: clothesId = mstData.model_al; break; // 男性下.
    case (int)MLConstantEnum.AVATAR_BODY_TYPE.AM: clothesId = mstData.model_am; break;
    }

    string bodyType
      =((MLConstantEnum.AVATAR_BODY_TYPE)body).ToString();

    return GetData(clothesId, mstData, bodyType);
  }

  /// <summary>
  /// Never returns null. It returns either a new ClothesData built from the stored row and mstData,
  /// or a fresh one initialized from mstData and bodyType.
  /// </summary>
  public ClothesData GetData(string clothesID, NR_parts_mst_character_armor mstData, string bodyType, NR_parts_user_character_armor userData = null)
  {
    ClothesData data = null;
    // index, inherited from MasterDataIndex, maps a clothesId to a position in datas.
    if(!string.IsNullOrEmpty(clothesID) && index.ContainsKey(clothesID)) {
      int tableIndex = index[ clothesID ];
      // An index outside datas falls back instead of throwing.
      if(tableIndex < datas.Count) {
        data = datas[ tableIndex ];

        ClothesData tmpData = new ClothesData(data, mstData);

        if(userData != null) {
          tmpData.id = userData.user_character_armor_id.ToString();
        }
        return tmpData;
      }
    }

    ClothesData ret2 = new ClothesData();
    ret2.Init(mstData, bodyType);

    if(userData != null) {
      ret2.id = userData.user_character_armor_id.ToString();
    }

    return ret2;
  }

  /// <summary>
  /// Rows that throw are skipped; the stored index is the position of the row in datas.
  /// </summary>
  public void SetEntity(List<Entity_clothesData.Param> inList, List<Entity_clothesModelData.Param> inModelData, ClothesModelIndex modelIndex)
  {
    // Rows are appended and nothing is cleared, so calling this twice keeps the earlier rows, and
    // a repeated clothesId ends up pointing at the newest row.
    int max = inList.Count;
    for(int i = 0; i < max; i++) {
      ClothesData d = new ClothesData();

      try {

        d.id = inList[i].clothesId;
        d.baseModelType = inList[i].baseModelType;
        // slotData is set only when the text names a defined CLOTHES_TYPE_CODE member; otherwise
        // it keeps its default.
        if(System.Enum.IsDefined(typeof(AvatarDataUtil.CLOTHES_TYPE_CODE), inList[i].slotData)) {
          d.slotData = (int)System.Enum.Parse(typeof(AvatarDataUtil.CLOTHES_TYPE_CODE), inList[i].slotData);
        }
        d.setData = inList[i].setData;

        d.clothesSetNo = inList[i].clothesSetNo;
        d.clothesId = inList[i].clothesId;
        d.modelName = inList[i].modelName;

        // A null parts value throws here, before the row is added to datas or index.
        d.parts = inList[i].parts.Split(',');

        datas.Add(d);
        // Keyed by clothesId rather than id, even though both are set from the same column.
        index[ d.clothesId ] = datas.Count - 1;
        
      } catch (System.Exception) {}

    }

    // Replaces the model index and reloads it on every call.
    clothesModelIndex = modelIndex;
    clothesModelIndex.SetEntity(inModelData);
  }

}
