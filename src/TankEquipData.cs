/*
 * Holds one tank's editable loadout: the owning user-tank record, its chassis, turret and wheel
 * IDs, three weapon IDs for each of chassis and turret, and slot-to-ID maps for the other
 * equipment kinds. Init fills it from the user's cached tank and an assembly parameter, or Copy
 * fills it from another instance. The SetParts overloads and SetOtherData then edit the IDs in
 * memory. UpdateDB sends the whole loadout to the server, writes the response back into the global
 * user caches, and fires endCollback once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// TANK編成クラス.
/// </summary>
public class TankEquipData
{
	/// <summary>
	/// Invoked only after a successful UpdateDB response, then set to null so it fires at most once
	/// per assignment.
	/// </summary>
	public System.Action			endCollback			= null;				//終了時コールバック.

	public NR_parts_user_tank		tank				= null;				//TANK.

	public long user_tank_id						= 0;				//所持分かれ戦車.
	public long user_chassis_id						= 0;				//所持分かれ戦車 主機体.
	/// <summary>
	/// Three slots, indexed 0 to 2, matching the weapon_id_1 to weapon_id_3 fields of the tank
	/// record; allocated by Init or Copy.
	/// </summary>
	public long[] user_chassis_weapons				= null;				//所持分かれ戦車 主機体 ウェポン.
	public long user_turret_id						= 0;				//所持分かれ戦車 副機体.
	public long[] user_turret_weapons				= null;				//所持分かれ戦車 副機体 ウェポン.
	public long user_wheel_id						= 0;				//所持分かれ戦車 車輪.
	/// <summary>
	/// Keys are slot numbers and values are item IDs held as strings; SetParts and SetOtherData
	/// write Id.ToString() into these maps.
	/// </summary>
	public Dictionary<int,string> user_cunit_id_hash		= null;				//所持分かれ戦車 作戦メモリー.
	public Dictionary<int,string> user_engine_id_hash		= null;				//所持分かれ戦車 エンジン.
	public Dictionary<int,string> user_accessory_id_hash	= null;				//所持分かれ戦車 アクセサリー.
	public Dictionary<int,string> user_other_id_hash	= null;				//所持分かれ戦車 その他.
	/// <summary>
	/// Unlike the other maps, keyed by string with int values; UpdateDB turns it into JSON.
	/// </summary>
	public Dictionary<string,int> user_shell_json_hash	= null;				//所持分かれ戦車 ロケットランチャー.
	public TankSetUp				setUp				= null;						// 変更リセット用.
	public bool						dungionNow			= false;					// ダンジョン中かどうか.

	public ItemBase					item				= null;
	public string					partType			= string.Empty;
	public Dictionary<string,PartSlotData>		slots	= null;
	public int						slotNo				= -1;


	/// <summary>
	/// Initializes a new instance of the <see cref="TankEquipData"/> class.
	/// </summary>
	/// <param name="param">Param.</param>
	public TankEquipData( AssembleTankParam param )
	{
		// Runs the same loading as a later Init call would.
		Init( param );
	}

	public TankEquipData()
	{

	}

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="param">Param.</param>
	public void Init( AssembleTankParam param )
	{
		// Tank情報.
		tank					= Global.param.user.GetUserTankData(param.userDataCache.id,true);

		// The scalar IDs are taken from the cached tank record, while the equipment maps come from
		// the param.
		user_tank_id			= tank.user_tank_id;
		user_chassis_id			= tank.user_chassis_id;
		user_turret_id			= tank.user_turret_id;
		user_wheel_id			= tank.user_wheel_id;

		// Existing arrays are reused, so a second Init overwrites the same array objects instead
		// of replacing them.
		if(user_chassis_weapons == null)
		{
			user_chassis_weapons	= new long[3];
		}
		user_chassis_weapons[0]	= tank.user_chassis_weapon_id_1;
		user_chassis_weapons[1]	= tank.user_chassis_weapon_id_2;
		user_chassis_weapons[2]	= tank.user_chassis_weapon_id_3;

		if(user_turret_weapons == null)
		{
			user_turret_weapons	= new long[3];
		}
		user_turret_weapons[0]	= tank.user_turret_weapon_id_1;
		user_turret_weapons[1]	= tank.user_turret_weapon_id_2;
		user_turret_weapons[2]	= tank.user_turret_weapon_id_3;

		// Map references are assigned as returned by the param; no copy is made here.
		user_cunit_id_hash		= param.GetCunitEquip;
		user_engine_id_hash		= param.GetEngineEquip;
		user_accessory_id_hash	= param.GetAccEquip;
		user_other_id_hash		= param.GetOtherEquip;
		user_shell_json_hash	= param.GetShellEquip;
	}


	/// <summary>
	/// データのコピー.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void Copy(TankEquipData param)
	{
		// The scalar IDs are copied by value.
		tank					= param.tank;
		
		user_tank_id			= param.user_tank_id;
		user_chassis_id			= param.user_chassis_id;
		user_turret_id			= param.user_turret_id;
		user_wheel_id			= param.user_wheel_id;
		
		// Weapon IDs are copied element by element into this instance's own arrays, so later
		// weapon edits on either side do not reach the other.
		if(user_chassis_weapons == null)
		{
			user_chassis_weapons	= new long[3];
		}
		user_chassis_weapons[0]	= param.user_chassis_weapons[0];
		user_chassis_weapons[1]	= param.user_chassis_weapons[1];
		user_chassis_weapons[2]	= param.user_chassis_weapons[2];
		
		if(user_turret_weapons == null)
		{
			user_turret_weapons	= new long[3];
		}
		user_turret_weapons[0]	= param.user_turret_weapons[0];
		user_turret_weapons[1]	= param.user_turret_weapons[1];
		user_turret_weapons[2]	= param.user_turret_weapons[2];
		
		// The maps are assigned by reference, so both instances share them and a SetParts or
		// SetOtherData call on one changes the other.
		user_cunit_id_hash		= param.user_cunit_id_hash;
		user_engine_id_hash		= param.user_engine_id_hash;
		user_accessory_id_hash	= param.user_accessory_id_hash;
		user_other_id_hash		= param.user_other_id_hash;
		user_shell_json_hash	= param.user_shell_json_hash;

	}

	/// <summary>
	/// Sets the other data.
	/// </summary>
	/// <param name="Id">Identifier.</param>
	/// <param name="slotNo">Slot no.</param>
	/// <param name="type">Type.</param>
	public void SetOtherData(long Id, int slotNo, int type)
	{
		// Numeric codes select a map; any type other than 2, 3, 4 or 6 changes nothing.
		switch (type)
		{
		case 4:		user_accessory_id_hash[slotNo]	= Id.ToString();	break;		// アクセサリー.
		case 2:		user_cunit_id_hash[slotNo]		= Id.ToString();	break;		// 作戦メモリー.
		case 3:		user_engine_id_hash[slotNo]		= Id.ToString();	break;		// エンジン.
		case 6:		user_other_id_hash[slotNo]		= Id.ToString();	break;		// その他.
		}


	}

	/// <summary>
	/// パーツIDの設定.
	/// </summary>
	/// <param name="Id">Identifier.</param>
	/// <param name="type">Type.</param>
	public void SetParts(long Id, MLConstantEnum.ITEM_TYPE_TANK_BASE type)
	{
		// Swapping a chassis or turret resets its three weapon IDs to 0, because weapons belong to
		// the body they were mounted on. Any type that is neither CHASSIS nor TURRET is stored as
		// the wheel ID.
		if(type.Equals(MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS))
		{
			user_chassis_id	= Id;
			for(int i=0; i< 3; i++)
			{
				user_chassis_weapons[i]	= 0;
			}
		}
		else if(type.Equals(MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET))
		{
			user_turret_id	= Id;
			for(int i=0; i< 3; i++)
			{
				user_turret_weapons[i]	= 0;
			}
		}
		else
		{
			user_wheel_id	= Id;
		}
	}

	/// <summary>
	/// パーツIDの設定.
	/// </summary>
	/// <param name="Id">Identifier.</param>
	/// <param name="type">Type.</param>
	/// <param name="slot">Slot.</param>
	public void SetParts(long Id, MLConstantEnum.ITEM_TYPE_TANK_BASE type, int slot)
	{
		// Sets one weapon slot without touching the body ID. slot must be 0 to 2; for wheel or
		// other types nothing happens.
		if(type.Equals(MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS))
		{
			user_chassis_weapons[slot]	= Id;
		}
		else if(type.Equals(MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET))
		{
			user_turret_weapons[slot]	= Id;
		}
	}

	/// <summary>
	/// パーツIDの設定.
	/// </summary>
	/// <param name="Id">Identifier.</param>
	/// <param name="type">Type.</param>
	public void SetParts(long Id, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT type, int slotNo)
	{
		Dictionary<int, string> hash;

		switch (type)
		{
		case MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ACCESSORY:		hash = user_accessory_id_hash;	break;
		case MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.CUNIT:			hash = user_cunit_id_hash;		break;
		case MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ENGINE:		hash = user_engine_id_hash;		break;
		case MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ETC:			hash = user_other_id_hash;		break;

		// Equipment types with no matching map are ignored.
		default:													return;
		}
		// Overwrites an existing entry or adds a new slot key.
		hash[slotNo]				= Id.ToString();
	}


	/// <summary>
	/// Tankのパーツ情報を更新.
	/// </summary>
	public void UpdateDB()
	{
		NReq_organizetank_equip_tank req	= new NReq_organizetank_equip_tank();

		TankDataUtil tankDataUtil			= TankDataUtil.Instance;
		// 戦車装備情報
		string user_cunit_id				= tankDataUtil.ConvartOtherEquipData(user_cunit_id_hash);
		string user_engine_id				= tankDataUtil.ConvartOtherEquipData(user_engine_id_hash);
		string user_accessory_id			= tankDataUtil.ConvartOtherEquipData(user_accessory_id_hash);
		string user_other_id				= tankDataUtil.ConvartOtherEquipData(user_other_id_hash);
		string user_shell					= string.Empty;
		// With no shell entries, the literal empty JSON array is sent instead of calling
		// GetShellJson.
		if( 0 < user_shell_json_hash.Count )
		{
			user_shell						= tankDataUtil.GetShellJson(user_shell_json_hash);
		}
		else
		{
			user_shell						= "[]";
		}

		// Argument order follows the request signature: tank, chassis and its three weapons,
		// turret and its three weapons, wheel, then the four equipment strings and the shell JSON.
		req.start(user_tank_id, user_chassis_id, user_chassis_weapons[0], user_chassis_weapons[1], user_chassis_weapons[2], user_turret_id, user_turret_weapons[0], user_turret_weapons[1], user_turret_weapons[2], user_wheel_id, user_cunit_id, user_engine_id, user_accessory_id, user_other_id, user_shell, (NReq_organizetank_equip_tank.ResponseData res)=>{
			//エラー判定.
			if(ErrorCheck.ResponceErrorCheck(res.header,true)) { return; }
			
			// Tank情報更新.
			Global.param.user.user_tank_list[res.user_tank.user_tank_id]	= res.user_tank;
			// After an error response the handler returns early, so the caches stay unchanged and
			// endCollback is not invoked. On success the tank entry is replaced by key, and each
			// related list is refreshed from the response.
			Global.param.user.SetUserTankBaseList(res.user_base,true);
			Global.param.user.SetUserTankPartsList(res.user_parts,true);
			Global.param.user.SetUserTankOtherList(res.user_other,true);
			Global.param.user.SetUserTankShellList(res.user_tank_shell,true);

			// tankデータに直接入れる.
			TankDataUtil.Instance.UpdateTankData(res.user_tank);
			// コールバック.
			if(endCollback != null)
			{
				endCollback();
				endCollback = null;
			}
		} );
	}
}
