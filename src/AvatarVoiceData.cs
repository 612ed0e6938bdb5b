/*
 * Holds a working copy of one character's voice choices: two ids for each action type and one for
 * level-up, filled from the cached character record. SetExData changes one slot. UpdateDB compares
 * the copy with the cached record and sends the full set to the server only when something
 * differs, blocking input and showing a loading indicator while the request runs. After the
 * response, the returned character replaces the cached one and the caller's callback runs.
 * GetEquipId reads the same slots straight from a record, without an instance.
 */
using UnityEngine;

public class AvatarVoiceData
{
	public	long user_character_id;
	/// <summary>
	/// Each array has two entries, index 0 and 1, matching the record's _1 and _2 fields.
	/// </summary>
	public	string[]	attack_hand_voice_id ;
	public	string[]	attack_shoot_voice_id ;
	public	string[]	attack_rice_voice_id ;
	public	string[]	skill_voice_id ;
	public	string[]	damage_voice_id ;
	public	string[]	lose_voice_id ;
	public	string[]	win_voice_id ;
	public	string		level_up_voice_id ;

	public	AvatarVoiceData( NR_parts_user_character character ){
		Init( character ) ;
	}
	
	/// <summary>
	/// The arrays are created anew on every call, so any earlier SetExData edits are discarded.
	/// </summary>
	public void Init( NR_parts_user_character character ) {
		user_character_id = character.user_character_id;
		attack_hand_voice_id = new string[2];
		attack_shoot_voice_id = new string[2];
		attack_rice_voice_id = new string[2];
		skill_voice_id = new string[2];
		damage_voice_id = new string[2];
		lose_voice_id = new string[2];
		win_voice_id = new string[2];
		attack_hand_voice_id[ 0 ] = character.attack_hand_voice_id_1 ;
		attack_hand_voice_id[ 1 ] = character.attack_hand_voice_id_2 ;
		attack_shoot_voice_id[ 0 ] = character.attack_shoot_voice_id_1 ;
		attack_shoot_voice_id[ 1 ] = character.attack_shoot_voice_id_2 ;
		attack_rice_voice_id[ 0 ] = character.attack_rice_voice_id_1 ;
		attack_rice_voice_id[ 1 ] = character.attack_rice_voice_id_2 ;
		skill_voice_id[ 0 ] = character.skill_voice_id_1 ;
		skill_voice_id[ 1 ] = character.skill_voice_id_2 ;
		damage_voice_id[ 0 ] = character.damage_voice_id_1 ;
		damage_voice_id[ 1 ] = character.damage_voice_id_2 ;
		lose_voice_id[ 0 ] = character.lose_voice_id_1 ;
		lose_voice_id[ 1 ] = character.lose_voice_id_2 ;
		win_voice_id[ 0 ] = character.win_voice_id_1 ;
		win_voice_id[ 1 ] = character.win_voice_id_2 ;
		level_up_voice_id = character.level_up_voice_id ;
	}
	
	 /// <summary>
	 /// m_index must be 0 or 1 for the array types; LEVEL_UP ignores it. A type not listed here
	 /// leaves every slot unchanged.
	 /// </summary>
	 public void SetExData( VoiceExData data  ) {
		switch( data.m_type ) {
		case VoiceExData.TYPE.ATTACK_HAND:
			attack_hand_voice_id[ data.m_index ] = data.m_voice_id;
			break;
		case VoiceExData.TYPE.ATTACK_SHOOT:
			attack_shoot_voice_id [ data.m_index ] = data.m_voice_id ;
			break;
		case VoiceExData.TYPE.ATTACK_RIDE:
			attack_rice_voice_id[ data.m_index ] = data.m_voice_id;
			break;
		case VoiceExData.TYPE.SKILL:
			skill_voice_id[ data.m_index ] = data.m_voice_id;
			break;
		case VoiceExData.TYPE.DAMAGE:
			damage_voice_id[ data.m_index ] = data.m_voice_id;
			break;
		case VoiceExData.TYPE.LOSE:
			lose_voice_id[ data.m_index ] = data.m_voice_id;
			break;
		case VoiceExData.TYPE.WIN:
			win_voice_id [ data.m_index ] = data.m_voice_id ;
			break;
		case VoiceExData.TYPE.LEVEL_UP:
			level_up_voice_id = data.m_voice_id;
			break;
		}
	}

	public void UpdateDB( System.Action endCallback ) {
		
		// When nothing differs from the cached record, no request is sent and the callback runs at
		// once.
		if( !checkUpdateDB( ) ) {
			if( null != endCallback ) {
				endCallback( ) ;
				endCallback = null;
			}
			return;
		}


		NReq_organizechar_set_character_voice req_organizechar_setVoice = new NReq_organizechar_set_character_voice();
		
		// Only an empty string is sent as "0"; a null slot is passed on as null, since null does
		// not equal string.Empty.
		req_organizechar_setVoice.start(
			user_character_id,
			!( string.Empty == attack_hand_voice_id[ 0 ] ) ? attack_hand_voice_id[ 0 ] : "0",
			!( string.Empty == attack_hand_voice_id[ 1 ] ) ? attack_hand_voice_id[ 1 ] : "0",
			!( string.Empty == attack_shoot_voice_id[ 0 ] ) ? attack_shoot_voice_id[ 0 ] : "0",
			!( string.Empty == attack_shoot_voice_id[ 1 ] ) ? attack_shoot_voice_id[ 1 ] : "0" ,
			!( string.Empty == attack_rice_voice_id[ 0 ] ) ? attack_rice_voice_id[ 0 ] : "0",
			!( string.Empty == attack_rice_voice_id[ 1 ] ) ? attack_rice_voice_id[ 1 ] : "0",
			!( string.Empty == skill_voice_id[ 0 ] ) ? skill_voice_id[ 0 ] : "0",
			!( string.Empty == skill_voice_id[ 1 ] ) ? skill_voice_id[ 1 ] : "0",
			!( string.Empty == damage_voice_id[ 0 ] ) ? damage_voice_id[ 0 ] : "0",
			!( string.Empty == damage_voice_id[ 1 ] ) ? damage_voice_id[ 1 ] : "0",
			!( string.Empty == lose_voice_id[ 0 ] ) ? lose_voice_id[ 0 ] : "0",
			!( string.Empty == lose_voice_id[ 1 ] ) ? lose_voice_id[ 1 ] : "0",
			!( string.Empty == win_voice_id[ 0 ] ) ? win_voice_id[ 0 ] : "0",
			!( string.Empty == win_voice_id[ 1 ] ) ? win_voice_id[ 1 ] : "0",
			!( string.Empty == level_up_voice_id ) ? level_up_voice_id : "0",

			new NReq_organizechar_set_character_voice.
			    callbackIsDone( ( NReq_organizechar_set_character_voice.ResponseData res ) => {

			// Undoes the Show and Start calls made right after the request was started.
			MLLoading.Hide(false) ;
			InteractionBlocker.End() ;
			
			// The cache is updated only when the error check passes, but the callback runs either
			// way, so the callback cannot tell success from failure.
			if( !ErrorCheck.ResponceErrorCheck( res.header, true ) ) {
				NR_parts_user_character[] characters = new NR_parts_user_character[ 1 ];
				characters[ 0 ] = res.user_character;
				Global.param.user.SetUserCharacterList( characters, true );
			}
			if( null != endCallback ) {
				endCallback( ) ;
				endCallback = null;
			}
		} ) );
			
			// Runs after start returns, ahead of the response callback, which hides the indicator
			// and ends the block again.
			InteractionBlocker.Start() ;
			MLLoading.Show(false) ;
			
			}
		
		/// <summary>
		/// Compares each slot with the cached record by string value and returns at the first
		/// difference. Example: if only win_voice_id[1] changed, every earlier check passes and
		/// that one returns true.
		/// </summary>
		private bool checkUpdateDB( ) {
			NR_parts_user_character character = Global.param.user.GetUserCharacterData( user_character_id, true );
		if( attack_hand_voice_id [ 0 ] != character.attack_hand_voice_id_1 ){
			return true ;
		}
		if( attack_hand_voice_id [ 1 ] != character.attack_hand_voice_id_2 ){
			return true ;
		}
		if( attack_shoot_voice_id [ 0 ] != character.attack_shoot_voice_id_1 ){
			return true ;
		}
		if( attack_shoot_voice_id [ 1 ] != character.attack_shoot_voice_id_2 ){
			return true ;
		}
		if( attack_rice_voice_id [ 0 ] != character.attack_rice_voice_id_1 ){
			return true ;
		}
		if( attack_rice_voice_id [ 1 ] != character.attack_rice_voice_id_2 ){
			return true ;
		}
		if( skill_voice_id [ 0 ] != character.skill_voice_id_1 ){
			return true ;
		}
		if( skill_voice_id [ 1 ] != character.skill_voice_id_2 ){
			return true ;
		}
		if( damage_voice_id [ 0 ] != character.damage_voice_id_1 ){
			return true ;
		}
		if( damage_voice_id [ 1 ] != character.damage_voice_id_2 ){
			return true ;
		}
		if( lose_voice_id [ 0 ] != character.lose_voice_id_1 ){
			return true ;
		}
		if( lose_voice_id [ 1 ] != character.lose_voice_id_2 ){
			return true ;
		}
		if( win_voice_id [ 0 ] != character.win_voice_id_1 ){
			return true ;
		}
		if( win_voice_id [ 1 ] != character.win_voice_id_2 ){
			return true ;
		}
		if( level_up_voice_id != character.level_up_voice_id ){
			return true ;
		}
		return false ;
	}
	
	
	/// <summary>
	/// Returns a new array of the record's ids for one type: two entries for the action types, one
	/// for LEVEL_UP, and null for any other type.
	/// </summary>
	public	static	string[] GetEquipId( VoiceExData.TYPE type , NR_parts_user_character character ){
		switch( type ){
		case VoiceExData.TYPE.ATTACK_HAND:
			return new string[] { ( character.attack_hand_voice_id_1 ), ( character.attack_hand_voice_id_2 )} ;
		case VoiceExData.TYPE.ATTACK_SHOOT:
			return new string[]{( character.attack_shoot_voice_id_1),( character.attack_shoot_voice_id_2)};
		case VoiceExData.TYPE.ATTACK_RIDE:
			return new string[] { ( character.attack_rice_voice_id_1) , ( character.attack_rice_voice_id_2)};
		case VoiceExData.TYPE.SKILL:
			return new string[]{(character.skill_voice_id_1) , ( character.skill_voice_id_2 ) } ;
		case VoiceExData.TYPE.DAMAGE:
			return new string[]{(character.damage_voice_id_1),( character.damage_voice_id_2)};
		case VoiceExData.TYPE.LOSE:
			return new string[]{(character.lose_voice_id_1),(character.lose_voice_id_2)};
		case VoiceExData.TYPE.WIN:
			return new string[]{( character.win_voice_id_1 ) , ( character.win_voice_id_2 ) } ;
		case VoiceExData.TYPE.LEVEL_UP:
			return new string[]{( character.level_up_voice_id )};
		}
		return null ;
	}
}
