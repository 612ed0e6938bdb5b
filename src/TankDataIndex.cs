/*
 * Keeps assembled tank data in memory, keyed by id. DeleteData clears an entry's weapon
 * dictionaries, destroys its model GameObject if there is one, removes the entry and deletes the
 * local file named "Tank" plus the id. DeleteAllData first calls LoadAllUserData and then deletes
 * each key.
 */
using System.Collections.Generic;

using UnityEngine;

/* 戦車データ管理クラス */
public class TankDataIndex : ScriptableObject
{
public Dictionary<string, TankModelData> tanks = new Dictionary<string, TankModelData>();

	private TankDataUtil util;
	
	public void Save(string id, TankModelData data)
	{
		this.tanks[id] = data;
	}
	
	public bool DeleteData(string id)
	{
		if(null == this.util)
		{
			this.util = TankDataUtil.Instance;
		}
		
		if(this.tanks.ContainsKey(id))
		{
			// Any exception during teardown returns false, and the entry may be left partly
			// cleared.
			try
			{
				if(null != this.tanks[id].modelData)
				{
					if(null != this.tanks[id].modelData.chassisWeaponList)
					{
						this.tanks[id].modelData.chassisWeaponList.Clear();
						this.tanks[id].modelData.chassisWeaponList = null;
					}
					if(null != this.tanks[id].modelData.otherWeaponList)
					{
						this.tanks[id].modelData.otherWeaponList.Clear();
						this.tanks[id].modelData.otherWeaponList = null;
					}
				}
				
				if(null != this.tanks[id].model)
				{
					//毎回戦車が必ず居るわけじゃないので・・・
					Destroy(this.tanks[id].model);
				}
				
				this.tanks.Remove(id);
				LocalFileManager.Delete("Tank"+id);
				return true;
			}
			catch
			{
				return false;
			}
		}
		return false;
	}
	
	public void DeleteAllData()
	{
		if(null == this.util)
		{
			this.util = TankDataUtil.Instance;
		}
		
		this.util.LoadAllUserData(null);
		// Keys are copied first because DeleteData removes entries from tanks during the loop.
		List<string> list = new List<string>(this.tanks.Keys);
		foreach(string id in list)
		{
			this.DeleteData(id);
		}
	}
	
}
