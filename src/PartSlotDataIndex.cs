/*
 * Keeps part slot master rows in datas, with the inherited index mapping each joinPath to its row
 * position. It answers lookups by join path, part type, slot number and slot type. SetEntity must
 * fill it first. Most queries narrow datas by partType through GetDatasOfPaetType and then scan
 * the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartSlotDataIndex : MasterDataIndex
{
	/* 全ての装備パーツスロットデータを格納する */
	public List<PartSlotData> datas = new List<PartSlotData>();
	
	/* コンストラクタ */
	public PartSlotDataIndex()
		:base()
	{
	}
	
	/* 対象のデータを取得する */
	public PartSlotData GetData(string joinPath)
	{
		// Returns null when joinPath is not in the index.
		PartSlotData data = null;
		if(this.index.ContainsKey(joinPath))
		{
			int ind = this.index[joinPath];
			if(ind <= this.datas.Count)
			{
				data = this.datas[ind];
			}
		}
		return data;
	}
	
	/* パーツタイプと一致するリストを返す */
	public List<PartSlotData> GetDatasOfPaetType(string partId)
	{
		// Matches partType case-sensitively, keeps datas order and skips null rows. The result is
		// an empty list, never null.
		List<PartSlotData> ret = new List<PartSlotData>();
		string d = string.Empty;
		if(null != this.datas)
		{
			for(int i=0, iMax=this.datas.Count; i<iMax; i++)
			{
				if(null == this.datas[i]){continue;}
				
				if(partId.Equals(this.datas[i].partType))
				{
					ret.Add(this.datas[i]);
					d += this.datas[i].slotData;
				}
			}
		}
		return ret;
	}

	/* パーツタイプと一致するリストを返す */
	public Dictionary<string, PartSlotData> GetDatasOfPaetAndJoinType(string modelName)
	{
		// Matches partType case-insensitively and keys the result by joinPath. A later row with
		// the same joinPath replaces the earlier one.
		Dictionary<string, PartSlotData> ret = new Dictionary<string, PartSlotData>();
		if (null != this.datas)
		{
			for (int i = 0, iMax = this.datas.Count; i < iMax; i++)
			{
				if (null == this.datas[i]) { continue; }
				if (string.Compare(modelName, this.datas[i].partType, true) == 0)
				{
					ret[this.datas[i].joinPath] = this.datas[i];
				}
			}
		}
		return ret;
	}
	
	/* 対象のデータを取得する */
	public PartSlotData GetData(string modelName, int slotNo, MLConstantEnum.ITEM_TYPE_TANK_BASE type, MLConstantEnum.TANK_WEAPON_KIND weaponType)
	{
		PartSlotData data = null;
		List<PartSlotData> d = this.GetDatasOfPaetType(modelName);
		string slot = string.Empty;
		// slotNo is turned into the name of a TankDataUtil slot enum member: the chassis enum for
		// CHASSIS, the turret enum for every other type. That name must equal the row's slotNo
		// string.
		if(MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS.Equals(type))
		{
			slot = ((TankDataUtil.SLOT_NO_CHASSIS)slotNo).ToString();
		}
		else
		{
			slot = ((TankDataUtil.SLOT_NO_TURRET)slotNo).ToString();
		}
		string wType = string.Empty;
		// Each weapon kind maps to a WEAPON_TYPE member name that must equal slotData. Any other
		// kind leaves wType empty, which matches only rows whose slotData is empty.
		switch(weaponType)
		{
		case MLConstantEnum.TANK_WEAPON_KIND.MAIN:
			wType = TankDataUtil.WEAPON_TYPE.tc.ToString();
			break;
		case MLConstantEnum.TANK_WEAPON_KIND.SUB:
			wType = TankDataUtil.WEAPON_TYPE.td.ToString();
			break;
		case MLConstantEnum.TANK_WEAPON_KIND.SE:
			wType = TankDataUtil.WEAPON_TYPE.te.ToString();
			break;
		}
		// The first matching row wins, and the result is null when none match.
		for(int i=0, iMax=d.Count; i<iMax; i++)
		{
			if(slot.Equals(d[i].slotNo) && wType.Equals(d[i].slotData))
			{
				data = d[i];
				break;
			}
		}
		return data;
	}
	
	/* 対象のデータを取得する */
	public PartSlotData GetData(string modelName, string partType)
	{
		PartSlotData data = null;
		List<PartSlotData> d = this.GetDatasOfPaetType(modelName);
		// Returns the first row of modelName whose slotData equals partType, or null if there is
		// none.
		for(int i=0, iMax=d.Count; i<iMax; i++)
		{
			if(partType.Equals(d[i].slotData))
			{
				data = d[i];
				break;
			}
		}
		return data;
	}
	/* スロットNO・スロットタイプに合致するデータを返す */
	public Dictionary<string, PartSlotData> GetDataOfSlotNoAndSlotType(string partId, Dictionary<string, string> slotNoHash)
	{
		// slotNoHash maps slot type to slot number. A row is kept when its slotData is a key and
		// its slotNo equals that key's value. Results are keyed by slotData, so later matches
		// replace earlier ones.
		Dictionary<string, PartSlotData> ret = new Dictionary<string, PartSlotData>();
		List<PartSlotData> d = this.GetDatasOfPaetType(partId);
		for(int i=0, iMax=d.Count; i<iMax; i++)
		{
			string slotType = d[i].slotData;
			if(slotNoHash.ContainsKey(slotType) && slotNoHash[slotType].Equals(d[i].slotNo))
			{
				ret[d[i].slotData] = d[i];
			}
		}
		return ret;
	}

	/* パーツスロットデータのセット */
	public void SetEntity(List<Entity_partSlotData.Param> inList)
	{
		// Rebuilds datas and index from scratch. If joinPath repeats, the index keeps the last
		// row's position, so GetData(joinPath) returns the later row.
		int count = inList.Count;
		this.datas.Clear();
		this.index.Clear();
		for(int i=0; i<count; ++i)
		{
			PartSlotData data = new PartSlotData();
			data.id = inList[i].id;
			data.partType = inList[i].partType;
			data.joinPath = inList[i].joinPath;
			data.slotData = inList[i].slotData;
			data.slotNo = inList[i].slotNo;
			this.datas.Add(data);
			this.index[data.joinPath] = i;
		}
	}
}
