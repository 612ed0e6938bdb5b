/*
 * Keeps an editable copy of one character's equipment IDs. The copy is filled from the cached
 * server character record (Init) or from another instance (Copy), changed slot by slot, and sent
 * to the server whole in one request (UpdateDB). Armor changes go through SetArmorData, which also
 * clears any other body slot still holding the piece being replaced, because one armor item can
 * fill several slots. When the server answers, UpdateFinish writes the returned character into the
 * user's character list, refreshes the avatar data and then fires endCollback once.
 */
using UnityEngine;
using System.Collections.Generic;


public class AvatarEquipData {

	/// <summary>
	/// Fired once after the server update and the avatar refresh finish, then cleared, so it has to
	/// be set again before each UpdateDB.
	/// </summary>
	public System.Action endCollback ;
	public	NR_parts_user_character character;
	public long user_character_id;
	/// <summary>
	/// Three weapon slots, index 0 to 2, filled in order from user_weapon_id_1 to user_weapon_id_3.
	/// </summary>
	public long[] user_weapon_id;
	public long user_head_id;
	public long user_upper_body_id;
	public long user_lower_body_id;
	public long user_hand_id;
	public long user_foot_id;
	public long user_face_accessory_id;
	public long user_upper_accessory_id;
	public long user_lower_accessory_id;
	public long user_other_id;
	public string thumbnail;
	public AnimalSetUp animalSetUp;		// アニマルス専用セットアップ情報
	public ClothesSetUp clothesSetUp;		// 服専用セットアップ情報
	public bool	dungionNow;
	public	ItemBase item;
	public	int	selectEquipNo;

	public	AvatarEquipData(){}
	public	AvatarEquipData( AssembleAvatarParam param ){
		Init( param ) ;
	}
	public	AvatarEquipData( AvatarEquipData param){
		Copy( param ) ;
	}
	/// <summary>
	/// Looks the character up in the user's character list by the cache entry's id and hands the
	/// record to the other overload.
	/// </summary>
	public void Init(AssembleAvatarParam param , string myThumbnail = null) {
		Init( Global.param.user.GetUserCharacterData( param.userDataCache.id , true ), myThumbnail ) ;
	}
	

	
	public void Init( NR_parts_user_character in_character, string myThumbnail = null  ) {
		character = in_character ;
		user_character_id = character.user_character_id;
		// An existing array is reused and overwritten, so the instance keeps the same array across
		// repeated Init calls.
		if( user_weapon_id == null ) {
			user_weapon_id = new long[ 3 ];
		}
		user_weapon_id[0] = character.user_weapon_id_1 ;
		user_weapon_id[1] = character.user_weapon_id_2 ;
		user_weapon_id[2] = character.user_weapon_id_3 ;
		user_head_id = character.user_head_id;
		user_upper_body_id = character.user_upper_body_id;
		user_lower_body_id =  character.user_lower_body_id;
		user_hand_id = character.user_hand_id;
		user_foot_id = character.user_foot_id;
		user_face_accessory_id = character.user_face_accessory_id;
		user_upper_accessory_id = character.user_upper_accessory_id;
		user_lower_accessory_id = character.user_lower_accessory_id;
		user_other_id = character.user_other_id;
		// A null or empty thumbnail becomes string.Empty, so thumbnail is never null after Init.
		if( !string.IsNullOrEmpty( myThumbnail ) ) {
			thumbnail = myThumbnail;
		} else {
			thumbnail = string.Empty;
		}
	}
	/// <summary>
	/// Only the IDs and the thumbnail are copied; character, item, the setup objects and
	/// endCollback keep their values. param.user_weapon_id must hold at least three entries.
	/// </summary>
	public	void Copy( AvatarEquipData param ) {
		user_character_id = param.user_character_id;
		if( user_weapon_id == null ) {
			user_weapon_id = new long[ 3 ];
		}
		// Copied element by element, so this instance keeps its own array and never shares
		// param's.
		user_weapon_id[0] = param.user_weapon_id[ 0 ] ;
		user_weapon_id[1] = param.user_weapon_id[ 1 ] ;
		user_weapon_id[2] = param.user_weapon_id[ 2 ] ;
		user_head_id = param.user_head_id;
		user_upper_body_id = param.user_upper_body_id;
		user_lower_body_id = param.user_lower_body_id;
		user_hand_id = param.user_hand_id;
		user_foot_id = param.user_foot_id;
		user_face_accessory_id = param.user_face_accessory_id;
		user_upper_accessory_id = param.user_upper_accessory_id;
		user_lower_accessory_id = param.user_lower_accessory_id;
		user_other_id = param.user_other_id;
		thumbnail = param.thumbnail;
	}
	
	
	/// <summary>
	/// The accessory and other cases write their slot only and add nothing to prev, so they never
	/// clear other slots.
	/// </summary>
	public void SetArmorData( long id, int type ) {
		List<long> prev = new List<long>( );
		switch( ( MLConstantEnum.ITEM_TYPE_ARMOR )type ) {
			// 単体
		case MLConstantEnum.ITEM_TYPE_ARMOR.HEAD:
			prev.Add( user_head_id );
			user_head_id = id;
			break;
		case MLConstantEnum.ITEM_TYPE_ARMOR.UPPER:
			prev.Add( user_upper_body_id );
			user_upper_body_id = id;
			break;
		case MLConstantEnum.ITEM_TYPE_ARMOR.ARM:
			prev.Add( user_hand_id );
			user_hand_id = id;
			break;
		case MLConstantEnum.ITEM_TYPE_ARMOR.LOWER:
			prev.Add( user_lower_body_id );
			user_lower_body_id = id;
			break;
		case MLConstantEnum.ITEM_TYPE_ARMOR.LEG:
			prev.Add( user_foot_id );
			user_foot_id = id;
			break;
		case MLConstantEnum.ITEM_TYPE_ARMOR.F_ACCESSORY:
			user_face_accessory_id = id;
			break;
		case MLConstantEnum.ITEM_TYPE_ARMOR.U_ACCESSORY:
			user_upper_accessory_id = id;
			break;
		case MLConstantEnum.ITEM_TYPE_ARMOR.L_ACCESSORY:
			user_lower_accessory_id = id;
			break;
		case MLConstantEnum.ITEM_TYPE_ARMOR.ETC:
			user_other_id = id;
			break;
			// 複合
		case MLConstantEnum.ITEM_TYPE_ARMOR.UPPER_LOWER:
			prev.Add( user_upper_body_id );
			prev.Add( user_lower_body_id );
			user_upper_body_id = id;
			user_lower_body_id = id;
			break;
		case MLConstantEnum.ITEM_TYPE_ARMOR.UPPER_LEG:
			prev.Add( user_upper_body_id );
			prev.Add( user_foot_id );
			user_upper_body_id = id;
			user_foot_id = id;
			break;
		case MLConstantEnum.ITEM_TYPE_ARMOR.LOWER_LEG:
			prev.Add( user_lower_body_id );
			prev.Add( user_foot_id );
			user_lower_body_id = id;
			user_foot_id = id;
			break;
		case MLConstantEnum.ITEM_TYPE_ARMOR.UPPER_LOWER_LEG:
			prev.Add( user_upper_body_id );
			prev.Add( user_lower_body_id );
			prev.Add( user_foot_id );
			user_upper_body_id = id;
			user_lower_body_id = id;
			user_foot_id = id;
			break;
		}
		
		List<long> checkList = null;
		
		// 外した時
		if( id.Equals( 0L ) ) {
			checkList = prev;
		} else {
			// Example: upper and lower both hold combined piece 500, and SetArmorData(600, UPPER)
			// is called. prev is [500] and checkList is [500], so lower is cleared to 0 as well.
			// The new id is left out of checkList so that re-equipping the same piece doesn't
			// clear itself.
			checkList = new List<long>( );
			foreach( long item in prev ) {
				if( !item.Equals( id ) ) {
					checkList.Add( item );
				}
			}
		}
		
		// 重複した防具の類を外す
		if( 0 < checkList.Count ) {
			if( checkList.Contains( user_head_id )) {
				user_head_id = 0L;
			}
			if( checkList.Contains( user_upper_body_id )) {
				user_upper_body_id = 0L;
			}
			if( checkList.Contains( user_hand_id )) {
				user_hand_id = 0L;
			}
			if( checkList.Contains( user_lower_body_id )) {
				user_lower_body_id = 0L;
			}
			if( checkList.Contains( user_foot_id )) {
				user_foot_id = 0L;
			}
		}
	}

	
	public	void UpdateDB( string photoBytes = "" ) {
		// A photo is kept only when this character is the leader of the main team; for any other
		// character the thumbnail is emptied. With no photo given, the thumbnail is sent
		// unchanged.
		if( !string.IsNullOrEmpty( photoBytes ) ){
			var character = Global.param.user.GetLeaderCharacterByMainTeam( );
			if( user_character_id.Equals( character.user_character_id ) ) {
				thumbnail = photoBytes;
			}else{
				thumbnail = string.Empty;
			}
		}

		NReq_organizechar_equip_character req_organizechar_equip_character = new NReq_organizechar_equip_character();
		
		req_organizechar_equip_character.start(
			user_character_id,
			user_weapon_id[0],//武器
			user_weapon_id[1],//武器
			user_weapon_id[2],//武器
			user_head_id,// 頭防具
			user_upper_body_id,// 上半身防具
			user_lower_body_id,// 下半身防具
			user_hand_id,//腕防具
			user_foot_id,//足防具
			user_face_accessory_id,// 顔アクセサリ
			user_upper_accessory_id,//胸アクセサリ
			user_lower_accessory_id,//腰アクセサリ
			user_other_id,//その他
			thumbnail,//写真変更

			new NReq_organizechar_equip_character.
			    callbackIsDone( UpdateFinish ) );
	}


	/// <summary>
	/// Replaces the cached record under the returned character id, so later lookups see the
	/// server's equipment.
	/// </summary>
	private void UpdateFinish( NReq_organizechar_equip_character.ResponseData i_responseData ) {
		Global.param.user.user_character_list[ i_responseData.user_character.user_character_id ] = i_responseData.user_character;
		AvatarDataUtil.Instance.
			UpdateServerParam( i_responseData.user_character , 
		                  ()=>{
			if(null != endCollback)
			{
				endCollback() ;
				endCollback = null  ;
			}
		} );
		
	}
	
}
