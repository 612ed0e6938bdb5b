/*
 * Builds PartData for tank bodies and tank parts and caches it by string id in datas. GetData
 * checks the cache first. For numeric ids it then searches the user's owned tank base and part
 * lists, and for other ids it searches the master lists. The base lists are searched only when the
 * index type is Type_Base. The user-data GetPartData overloads build from the master record, then
 * overwrite id and param with the user's values and store the result in the cache. Master-only
 * results are not cached. Clean empties only that cache.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BasePartsDataIndex : MasterDataIndex
{
  public Dictionary<string, PartData> datas = new Dictionary<string, PartData>();

  private List<PartData> datasList = null;

  /// <summary>
  /// Set through SetType. Type_Part makes GetData skip the tank base lists, so ids resolve only
  /// among parts.
  /// </summary>
  private BasePartsDataIndex.INDEX_TYPE myType =
    BasePartsDataIndex.INDEX_TYPE.Type_Base;

  /// <summary>
  /// A cached entry is returned as it is, without being rebuilt. The method returns null when no
  /// list holds the id.
  /// </summary>
  public PartData GetData(string id)
  {
    if(datas.ContainsKey(id)) {
      return datas[ id ];
    }

    PartData ret = null;
    long partsID = 0;
    // An id such as "1024" parses and is looked up among user-owned records. An id that does not
    // parse is treated as a master id.
    if(long.TryParse(id, out partsID)) {
      if(myType.Equals(BasePartsDataIndex.INDEX_TYPE.Type_Base)
        && Global.param.user.user_tank_base_list.ContainsKey(partsID)) {
        ret = GetPartData(Global.param.user.GetUserTankBaseData(partsID, false));
      } else if(Global.param.user.user_tank_parts_list.ContainsKey(partsID)) {
        ret = GetPartData(Global.param.user.GetUserTankPartsData(partsID, false));
      }
    } else {
      // Non-numeric ids are master ids, so the master lists are checked here.
      if(myType.Equals(BasePartsDataIndex.INDEX_TYPE.Type_Base)
        && Global.param.master.mst_tank_base_list.ContainsKey(id)) {
        ret = GetPartData(Global.param.master.GetMstTankBaseData(id, false));
      } else if(Global.param.master.mst_tank_parts_list.ContainsKey(id)) {
        ret = GetPartData(Global.param.master.GetMstTankPartsData(id, false));
      }
    }

    return ret;
  }

  /// <summary>
  /// Works like the string overload but searches the user lists only, so a long id is never looked
  /// up in the master lists.
  /// </summary>
  public PartData GetData(long partsID)
  {
    string id = partsID.ToString();
    if(datas.ContainsKey(id)) {
      return datas[ id ];
    }

    PartData ret = null;
    if(myType.Equals(BasePartsDataIndex.INDEX_TYPE.Type_Base)
      && Global.param.user.user_tank_base_list.ContainsKey(partsID)) {
      ret = GetPartData(Global.param.user.GetUserTankBaseData(partsID, false));
    } else if(Global.param.user.user_tank_parts_list.ContainsKey(partsID)) {
      ret = GetPartData(Global.param.user.GetUserTankPartsData(partsID, false));
    }

    return ret;
  }

  /// <summary>
  /// Scans linearly for the slot row that matches both the base id and the enhance level. When none
  /// matches, it returns the last value in the dictionary's enumeration order, so slotHash must
  /// hold at least one row.
  /// </summary>
  public NR_parts_mst_tank_slot GetTankSlot(string partsId, int level,
    Dictionary<int, NR_parts_mst_tank_slot> slotHash)
  {
    List<NR_parts_mst_tank_slot> dataList = new List<NR_parts_mst_tank_slot>(slotHash.Values);
    int count = dataList.Count;
    for(int i = 0; i < count; i++) {
      if(partsId.Equals(dataList[ i ].tank_base_id)
          && level.Equals(dataList[ i ].enhance_num)) {
        return dataList[ i ];
      }
    }
    // tank_base_idが該当しなかった場合.
    return dataList[ count - 1 ];
  }

	/// <summary>
	/// Picks the slot row with the user's enhance_num, where the master overload defaults to level
	/// 0. The result is cached under the user's tank base id, so a later GetData for that id reuses
	/// it.
	/// </summary>
	public PartData GetPartData(NR_parts_user_tank_base user_data)
  {
    PartData ret = GetPartData(user_data.master_data);
    ret.id = user_data.user_tank_base_id.ToString();
    ret.joinVariations
      = GetTankSlot(user_data.master_data.tank_base_id, user_data.enhance_num, Global.param.master.mst_tank_slot_list);

    ret.param = user_data;

    datas[ ret.id ] = ret;
    return ret;
  }

	/// <summary>
	/// On any exception, such as a null record or a model name shorter than two characters, it
	/// returns the first cached entry if one exists. Otherwise it returns the partly filled new
	/// PartData.
	/// </summary>
	public PartData GetPartData(NR_parts_mst_tank_base master_data, int i_enhance_num = 0)
  {
    PartData ret = new PartData();
    try {
      ret.id = master_data.tank_base_id;

      ret.modelName = master_data.model;

      // For a model name of length 8, Substring(6, 2) takes its final two characters as partType.
      int max = master_data.model.Length;

      ret.joinVariations = GetTankSlot(master_data.tank_base_id, i_enhance_num, Global.param.master.mst_tank_slot_list);

      // 車体側は番号が2桁.
		ret.partType = master_data.model.Substring(max - 2, 2);


      ret.param = master_data;

      // colorFlg is true only when color_change is positive.
      ret.colorFlg = (0 < master_data.color_change);

    } catch (Exception err) {
      string msg = err.StackTrace;
      if(0 < datas.Count) {
        List<PartData> dataList = new List<PartData>(datas.Values);
        ret = dataList[ 0 ];
      }
    }

    return ret;
  }

	private enum INDEX_TYPE {
		Type_Base,
		Type_Part,
	}

	/// <summary>
	/// Unlike the tank base overload, this one leaves joinVariations as the master overload set it.
	/// </summary>
	public PartData GetPartData(NR_parts_user_tank_parts user_data)
  {
    PartData ret = GetPartData(user_data.master_data);
    ret.id = user_data.user_tank_parts_id.ToString();

    ret.param = user_data;

    datas[ ret.id ] = ret;
    return ret;
  }

  /// <summary>
  /// An empty model falls back to the numeric type, as text, for partType and leaves colorFlg at
  /// its default. Otherwise partType is taken from characters 3 and 4 of the model name.
  /// </summary>
  public PartData GetPartData(NR_parts_mst_tank_parts master_data)
  {
    PartData ret = new PartData();
    try {
      ret.id = master_data.tank_parts_id;

      if(string.IsNullOrEmpty(master_data.model)) {
        ret.modelName = string.Empty;
        ret.partType = master_data.type.ToString();
      } else {
        ret.modelName = master_data.model;

				// Needs a model name of at least five characters; a shorter one throws into the
				// catch below.
				ret.partType = master_data.model.Substring(3, 2);

        // 砲塔・銃塔は結合する部位のためテーブルでは同一.
		if(TankDataUtil.WEAPON_TYPE.tm.ToString().Equals(ret.partType)) {
          ret.partType = TankDataUtil.WEAPON_TYPE.tc.ToString();
        }

        ret.colorFlg = (0 < master_data.color_change);
      }
      ret.param = master_data;

    } catch (Exception err) {
      string msg = err.StackTrace;
      if(0 < datas.Count) {
        List<PartData> dataList = new List<PartData>(datas.Values);
        ret = dataList[ 0 ];
      }
    }

    return ret;
  }

  public PartSlotDataIndex partSlotDataIndex = null;
  /// <summary>
  /// Builds the slot index only on the first call; later calls are ignored even when they pass
  /// different data.
  /// </summary>
  public void SetEntity(List<Entity_partSlotData.Param> inSlotData)
  {
    if(null == partSlotDataIndex) {
      partSlotDataIndex = new PartSlotDataIndex();
      partSlotDataIndex.SetEntity(inSlotData);
    }
  }

  // 型の指定.
  public void SetType(int type)
  {
    // The int is cast directly: 0 is Type_Base and 1 is Type_Part. Any other value is not
    // Type_Base, so GetData treats it like Type_Part.
    myType = (INDEX_TYPE)type;
  }

  //! キャッシュクリーン.
  public void Clean()
  {
    // Leaves partSlotDataIndex and myType unchanged.
    datas.Clear();
  }

}
