/*
 * Builds tank parameters. AssembleTankParam fills the base stats from a CHARADATA_AI record, which
 * can be fetched by id, passed in directly, or taken from a SummaryStatusParam. It then derives
 * the slot limits and the equipment layout lazily. The slot record and five equipment caches are
 * built on first read and kept until EquipListClear, which each SetData overload calls. When
 * summaryStatusParam is set, equipment comes from its UserTank; otherwise it comes from
 * Global.param.user's tank for userDataCache.id. TankModelStatus and TankModelData are
 * serializable holders that tie a tank's model, photo, parts and params together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using static Battle2AI.AIFightEngine;
using Battle2;

/* 戦車組み立てで使用するパラメータ */
[Serializable]
public class TankModelStatus
{
	public string id;
	public string name;
	public Color32 myColor;
	public string photoBytes;
	
	public List<PartData> weaponDataList;
	//----------- 共有 -----------
	
	//体のパーツ
	public Dictionary<string, PartData> bodyPartList;
	//体のジョイント
	public Dictionary<string, Transform> bodyPartJintList;
	//有効色リスト
	public Dictionary<string, UnityEngine.Material[]> colorMaterials;

	//キャラで空いているコントロールノードのリスト
	public Dictionary<string, PartData> chassisWeaponList;
	public Dictionary<string, PartData> turretWeaponList;
	public Dictionary<string, PartData> otherWeaponList;
}

/* 戦車組み立てで使用するパラメータ */
[Serializable]
public class AssembleTankParam : AssembleParamBase
{
	/// <summary>
	/// Record from the last SetData call. When summaryStatusParam is null, its id selects the user
	/// tank that the getters read.
	/// </summary>
	public CHARADATA_AI	userDataCache;
	
	/// <summary>
	/// Set only by the SummaryStatusParam overload. The CHARADATA_AI overload resets it to null,
	/// which switches every getter to the global user data.
	/// </summary>
	public SummaryStatusParam summaryStatusParam;
	
	/// <summary>
	/// Lazy caches, where null means not yet built. EquipListClear clears all of them together.
	/// </summary>
	private NR_parts_mst_tank_slot nowSlotData;
	private Dictionary<int, string> accEquip;
	private Dictionary<int, string> cunitEquip;
	private Dictionary<int, string> engineEquip;
	private Dictionary<int, string> otherEquip;
	private Dictionary<string, int> shellEquip;
	
	public AssembleTankParam () { }
	
	/// <summary>
	/// Goes through the CHARADATA_AI overload, so summaryStatusParam ends up null.
	/// </summary>
	public void SetData(long id)
	{
		CHARADATA_AI userData = TankDataUtil.Instance.GetWorkStatus(id);
		this.SetData(userData);
	}
	public void SetData(CHARADATA_AI userData)
	{
		userDataCache = userData;
		base.SetData(userData, true);
		summaryStatusParam = null;
		this.EquipListClear();
	}
	public void SetData(SummaryStatusParam i_SummaryStatusParam)
	{
		// Assigned first because its AvatarAI supplies both the cached record and the base stats.
		// A null argument throws when AvatarAI is read.
		summaryStatusParam = i_SummaryStatusParam;
		userDataCache = summaryStatusParam.AvatarAI;
		base.SetData(summaryStatusParam.AvatarAI, true);
		this.EquipListClear();
	}
	
	/// <summary>
	/// Resolves the slot master record from the equipped chassis's tank_base_id and enhance_num,
	/// and caches it. The equipment getters take their per-category maximum slot counts from it.
	/// </summary>
	public NR_parts_mst_tank_slot GetSlotData
	{
		get
		{
			if(nowSlotData == null)
			{
				if(summaryStatusParam != null)
				{
					NR_parts_user_tank i_UserTank = summaryStatusParam.UserTank;
					NR_parts_user_tank_base i_UserTankBase = summaryStatusParam.GetEquipTankBase(i_UserTank.user_chassis_id);
					nowSlotData = TankDataUtil.Instance.GetTankNowSlot(i_UserTankBase.tank_base_id, i_UserTankBase.enhance_num);
				}
				else
				{
					NR_parts_user_tank i_UserTank = Global.param.user.GetUserTankData(userDataCache.id, true);
					NR_parts_user_tank_base i_UserTankBase = Global.param.user.GetUserTankBaseData(i_UserTank.user_chassis_id, true);
					nowSlotData = TankDataUtil.Instance.GetTankNowSlot(i_UserTankBase.tank_base_id, i_UserTankBase.enhance_num);
				}
			}
			return nowSlotData;
		}
	}

	/// <summary>
	/// Builds a map from slot index to accessory id with exactly accessory_max entries. Ids are
	/// taken in order from the comma-separated list, and slots past the end of the list hold
	/// string.Empty. Example: the list "5,9" with accessory_max 3 gives {0:"5", 1:"9", 2:""}. Ids
	/// beyond the maximum are dropped.
	/// </summary>
	public Dictionary<int, string> GetAccEquip
	{
		get
		{
			if(accEquip == null)
			{
				accEquip = new Dictionary<int, string>();
				
				int max = this.GetSlotData.accessory_max;
				string _tmpStrings = null;
				if(summaryStatusParam != null)
				{
					_tmpStrings = summaryStatusParam.UserTank.user_accessory_id_list;
				}
				else
				{
					_tmpStrings = Global.param.user.GetUserTankData(userDataCache.id, true).user_accessory_id_list;
				}
				string[] _tmpStringArray = null;
				int _tmpMax = 0;
				// A null or empty list leaves _tmpMax at 0, so every slot becomes empty.
				if(!string.IsNullOrEmpty(_tmpStrings))
				{
					_tmpStringArray = _tmpStrings.Split(',');
					_tmpMax = _tmpStringArray.Length;
				}
				for (int i = 0;i < max; i++)
				{
					if (i < _tmpMax)
					{
						accEquip[i] = _tmpStringArray[i];
					}
					else
					{
						accEquip[i] = string.Empty;
					}
				}
			}
			return accEquip;
		}
	}
	
	/// <summary>
	/// Same scheme as GetAccEquip, sized by cunit_max and read from user_cunit_id_list.
	/// </summary>
	public Dictionary<int, string> GetCunitEquip
	{
		get
		{
			if(cunitEquip == null)
			{
				cunitEquip = new Dictionary<int, string>();
				int max = this.GetSlotData.cunit_max;
				string _tmpStrings = null;
				if(summaryStatusParam != null)
				{
					_tmpStrings = summaryStatusParam.UserTank.user_cunit_id_list;
				}
				else
				{
					_tmpStrings = Global.param.user.GetUserTankData(userDataCache.id, true).user_cunit_id_list;
				}
				string[] _tmpStringArray = null;
				int _tmpMax = 0;
				if(!string.IsNullOrEmpty(_tmpStrings))
				{
					_tmpStringArray = _tmpStrings.Split(',');
					_tmpMax = _tmpStringArray.Length;
				}
				for (int i = 0;i < max; i++)
				{
					if (i < _tmpMax)
					{
						cunitEquip[i] = _tmpStringArray[i];
					}
					else
					{
						cunitEquip[i] = string.Empty;
					}
				}
			}
			return cunitEquip;
		}
	}
	
	/// <summary>
	/// Same scheme as GetAccEquip, sized by engine_max and read from user_engine_id_list.
	/// </summary>
	public Dictionary<int, string> GetEngineEquip
	{
		get
		{
			if(engineEquip == null)
			{
				engineEquip = new Dictionary<int, string>();
				int max = this.GetSlotData.engine_max;
				string _tmpStrings = null;
				if(summaryStatusParam != null)
				{
					_tmpStrings = summaryStatusParam.UserTank.user_engine_id_list;
				}
				else
				{
					_tmpStrings = Global.param.user.GetUserTankData(userDataCache.id, true).user_engine_id_list;
				}
				string[] _tmpStringArray = null;
				int _tmpMax = 0;
				if(!string.IsNullOrEmpty(_tmpStrings))
				{
					_tmpStringArray = _tmpStrings.Split(',');
					_tmpMax = _tmpStringArray.Length;
				}
				for (int i = 0;i < max; i++)
				{
					if (i < _tmpMax)
					{
						engineEquip[i] = _tmpStringArray[i];
					}
					else
					{
						engineEquip[i] = string.Empty;
					}
				}
			}
			return engineEquip;
		}
	}
	
	/// <summary>
	/// Same scheme as GetAccEquip, sized by other_max and read from user_other_id_list.
	/// </summary>
	public Dictionary<int, string> GetOtherEquip
	{
		get
		{
			if(otherEquip == null)
			{
				otherEquip = new Dictionary<int, string>();
				int max = this.GetSlotData.other_max;
				string _tmpStrings = null;
				if(summaryStatusParam != null)
				{
					_tmpStrings = summaryStatusParam.UserTank.user_other_id_list;
				}
				else
				{
					_tmpStrings = Global.param.user.GetUserTankData(userDataCache.id, true).user_other_id_list;
				}
				string[] _tmpStringArray = null;
				int _tmpMax = 0;
				if(!string.IsNullOrEmpty(_tmpStrings))
				{
					_tmpStringArray = _tmpStrings.Split(',');
					_tmpMax = _tmpStringArray.Length;
				}
				for (int i = 0; i < max; i++)
				{
					if (i < _tmpMax)
					{
						otherEquip[i] = _tmpStringArray[i];
					}
					else
					{
						otherEquip[i] = string.Empty;
					}
				}
			}
			return otherEquip;
		}
	}
	
	/// <summary>
	/// Unlike the list getters, this reads a JSON string and turns it into a string-to-int map via
	/// TankDataUtil.EncodeObject. No slot maximum is applied.
	/// </summary>
	public Dictionary<string, int> GetShellEquip
	{
		get
		{
			if(shellEquip == null)
			{
				string _tmpStrings = null;
				if(summaryStatusParam != null)
				{
					_tmpStrings = summaryStatusParam.UserTank.user_shell_json;
				}
				else
				{
					_tmpStrings = Global.param.user.GetUserTankData(userDataCache.id, true).user_shell_json;
				}
				shellEquip = TankDataUtil.Instance.EncodeObject(_tmpStrings);
			}
			return shellEquip;
		}
	}
	
	/// <summary>
	/// Drops every lazy cache, so the next getter read rebuilds from the current source data.
	/// </summary>
	public void EquipListClear()
	{
		this.nowSlotData = null;
		this.cunitEquip = null;
		this.accEquip = null;
		this.engineEquip = null;
		this.otherEquip = null;
		this.shellEquip = null;
	}
}

/* 戦車組み立てで使用するパラメータ */
[Serializable]
public class TankModelData
{
	public string id;
	public string name;
	public GameObject model;
	public Texture2D photo;
	
	public TankModelStatus modelData;
	
	public AssembleTankParam tankParam;
	
	public SummaryStatusParam summaryStatusParam;
}
