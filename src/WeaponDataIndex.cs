/*
 * Looks up the user's character weapons in Global.param.user rather than in its own index fields,
 * by numeric id, by id text, or by type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class WeaponDataIndex : MasterDataIndex
{
	/* コンストラクタ */
	public WeaponDataIndex()
		: base()
	{
	}
	
	/* 対象のデータを取得する */
	public NR_parts_user_character_weapon GetData(long id)
	{
		return Global.param.user.GetUserCharacterWeaponData(id, false);
	}
	
	/* 対象のデータを取得する */
	public NR_parts_user_character_weapon GetData(string id)
	{
		long _id = 0;
		NR_parts_user_character_weapon ret = null;
		// Text that does not parse as a long yields null without any lookup.
		if (long.TryParse(id, out _id))
		{
			ret = this.GetData(_id);
		}
		return ret;
	}
	
	/* 武器タイプと一致するリストを返す */
	public List<NR_parts_user_character_weapon> GetDatasOfType(string weaponTypeId)
	{
		List<NR_parts_user_character_weapon> ret = new List<NR_parts_user_character_weapon>();
		var userdatas = Global.param.user.user_character_weapon_list.Values.ToArray();
		if(null != userdatas)
		{
			for(int i=0, iMax=userdatas.Length ; i<iMax; i++)
			{
				if(null == userdatas[i]){continue;}

				// Matches type by exact, case-sensitive comparison. The result is an empty list
				// when nothing matches.
				if(weaponTypeId.Equals(userdatas[i].type))
				{
					ret.Add(userdatas[i]);
				}
			}
		}
		
		return ret;
	}
}
