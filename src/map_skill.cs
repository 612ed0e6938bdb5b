/*
 * Applies active skills used on the map to local character data. UseSkill maps the skill's master
 * effect id to an enum through SKILL_EFFECT_TABLE. It then changes the encounter rate, restores SP
 * locally, or, for resurrect, switches the state machine to send a server request whose callback
 * restores SP. After a local effect, DecSkillNum lowers the remaining use count, keyed by the
 * static character id and character-skill id, which UseSkill reads but never sets. The chosen
 * skill parameter and data index are kept in fields so the request state can read them on later
 * frames.
 */
using UnityEngine;
using System.Collections.Generic;


public class TSkillParam
{
	/// <summary>
	/// E_SKILL_EFFECT_ID
	/// </summary>
	public E_SKILL_EFFECT_ID eType;
	/// master.mst_effect_skill.skill_effect_id
	/// DBにあるやつ
	public string skill_effect_id;

	public TSkillParam()
	{

	}
	public TSkillParam( E_SKILL_EFFECT_ID _eType, string _skill_effect_id)
	{
		this.eType = _eType;
		this.skill_effect_id = _skill_effect_id;
	}

}

/// <summary>
/// マップスキル管理.
/// </summary>
public class MapSkillManager : MonoBehaviour
{

	// スキル効果テーブル
	public static TSkillParam[] SKILL_EFFECT_TABLE = new TSkillParam[]
	{
		new TSkillParam( E_SKILL_EFFECT_ID.NONE, string.Empty)
		, new TSkillParam( E_SKILL_EFFECT_ID.UP_ENCOUNT, "up_encount")
		, new TSkillParam( E_SKILL_EFFECT_ID.DOWN_ENCOUNT, "down_encount")
		, new TSkillParam( E_SKILL_EFFECT_ID.RECOVER_SP, "recover_sp")
		, new TSkillParam( E_SKILL_EFFECT_ID.RESURRECT_SP, "resurrect_sp")
	};


	/// <summary>
	/// Init sets this to the first instance that runs it, and later instances leave it unchanged.
	/// </summary>
	public static MapSkillManager V {get; private set;}

	private SimpleStateMachineWaitCnt m_sm;

	public string m_strModalMessage
	{
		get;
		private set;

	}//public 失敗時のエラーモーダルのメッセージ


	/// <summary>
	/// The request is kept so the state can poll isDone on each frame.
	/// </summary>
	public NReq_skill_resurrect_sp m_req_skill_resurrect_sp
	{
		get;
		private set;

	}

	//Setter
	public static long m_user_character_id;

	/// <summary>
	/// UseSkill and the resurrect callback pass these ids to DecSkillNum, so they must be assigned
	/// before a skill is used.
	/// </summary>
	public static long m_user_character_skill_id;
	public void SetSkillParam( MetalActiveSkillParam _skillParam ) {m_skillParam = _skillParam;}
	public void SetSelectUserCharacterIndex( int _iDataIndex ) {m_iDataIndex = _iDataIndex;}
	private MetalActiveSkillParam m_skillParam;
	/// <summary>
	/// This is static, so one selected index is shared by all instances.
	/// </summary>
	private static int m_iDataIndex;




	//===============================================================
	//===============================================================
	void Awake()
	{
		// Calling Init in Awake creates m_sm before Update first ticks it.
		this.Init();
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		m_sm.Update();
	}
	private void S_IDLE( bool bFirst )
	{

	}

	private void S_REQUEST_RESURRECT_SP( bool bFirst )
	{
		if( bFirst == true ) {
			// Indexes the local character list directly, so m_iDataIndex must be in range.
			MLLocalCharaData.CHARADATA cdata = MLLocalCharaData.m_data[m_iDataIndex];
			m_req_skill_resurrect_sp = new NReq_skill_resurrect_sp ();
			m_req_skill_resurrect_sp.start( cdata.user_tank_id, m_user_character_id, m_skillParam.master.skill_id
			                               , delegate(NReq_skill_resurrect_sp.ResponseData res) {

				// A false result is treated as success, and the else branch handles the error
				// case.
				if( ErrorCheck.ResponceErrorCheck( res.header, true ) == false ) {

					//ユーザー情報を更新
					Global.param.user.SetUserTank( res.user_tank );
					// SP回復実行
					recovery_SP_PERCENT( m_skillParam, m_iDataIndex );

					Debug.Log( "大破修理に成功" );

					// スキル回数減らす
					this.DecSkillNum( this.m_skillParam, MapSkillManager.m_user_character_id, m_user_character_skill_id );

					m_sm.Goto( S_IDLE, 0 );
				}
				else {
					//エラーの場合
					m_strModalMessage = "大破修理に失敗しました。\n通信環境が良い場所で行って下さい。";

					//モーダル表示
					Map2D.instance.modalManager.general.Alert( this.m_strModalMessage, () => {
						m_sm.Goto( S_IDLE, 0 );

					});

				}


				});
		}

		// Besides the callback's own transitions, the state returns to idle once the request
		// reports done.
		if( m_req_skill_resurrect_sp.isDone() == true ) {
			m_sm.Goto( S_IDLE, 0 );
		}

	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		if (MapSkillManager.V == null)
		{
			MapSkillManager.V = this;
		}

		// A repeated Init keeps the existing machine but always resets it to idle.
		if( m_sm == null ) {
			m_sm = new SimpleStateMachineWaitCnt();


		}
		m_sm.Goto( S_IDLE, 0 );

	}//public void Init()

	/// <summary>
	/// 自分にスキルを使う（外部用インターフェース）.
	/// </summary>
	/// <param name="_skillParam">Skill parameter.</param>
	public void UseSkillSelf( MetalActiveSkillParam _skillParam )
	{
		// Every local character with a matching id triggers UseSkill, so duplicate entries would
		// apply the skill more than once.
		foreach( MLLocalCharaData.CHARADATA chara_data in MLLocalCharaData.m_data ) {
			if( chara_data.user_character_id == _skillParam.user_data.user_character_id ) {
				this.UseSkill( _skillParam, chara_data.index );
			}
		}

	}//public void UseSkillSelf( MetalActiveSkillParam _skillParam )




	/// <summary>
	/// スキルを使用.
	/// </summary>
	public void UseSkill( MetalActiveSkillParam _skillParam, int _iDataIndex )
	{
		// When several rows match, the last one wins. When none matches, the new object's default
		// eType reaches the switch.
		TSkillParam skillParam = new TSkillParam();
		foreach( var it in SKILL_EFFECT_TABLE ) {

			if( it.skill_effect_id == _skillParam.master.skill_effect_id ) {
				skillParam = it;
			}
		}

		// These are stored before the switch because S_REQUEST_RESURRECT_SP reads them on later
		// frames.
		this.SetSkillParam (_skillParam);
		this.SetSelectUserCharacterIndex (_iDataIndex);
		switch( skillParam.eType ) {
		case E_SKILL_EFFECT_ID.UP_ENCOUNT:
			this.up_Encount( _skillParam );
			break;

		case E_SKILL_EFFECT_ID.DOWN_ENCOUNT:
			this.down_Encount( _skillParam );
			break;

		case E_SKILL_EFFECT_ID.RECOVER_SP:
			this.recovery_BASE_REPAIR_SP( _skillParam, _iDataIndex );
			break;

		case E_SKILL_EFFECT_ID.RESURRECT_SP: // 行動不能キャラ回復
			//サーバーに通知
			m_sm.Goto( S_REQUEST_RESURRECT_SP, 0 );

			// Returns without lowering the count, because the request callback does that on
			// success.
			return;

		default:
			// Effects not handled above return without using up a skill use.
			return;
		}

		// スキル回数減らす
		this.DecSkillNum( _skillParam, MapSkillManager.m_user_character_id, m_user_character_skill_id );

	}//public void UseSkill( MetalActiveSkillParam _skillParam, int _iDataIndex )

	/// <summary>
	/// スキル回数を減らす.
	/// </summary>
	/// <param name="_skillParam">Skill parameter.</param>
	public void DecSkillNum( MetalActiveSkillParam _skillParam, long _user_character_id, long user_character_skill_id )
	{
		//メインキャラ
		MLLocalCharaData.CHARADATA selchara = null;
		// The last character with a matching id is the one chosen.
		foreach( MLLocalCharaData.CHARADATA chara_data in MLLocalCharaData.m_data ) {

			if( chara_data.user_character_id ==  _user_character_id) {
				selchara = chara_data;
			}
		}

		if( selchara == null ) {
			return;
		}

		if( selchara.skillrest_list.ContainsKey( user_character_skill_id ) == true ) {

			// The count stops at zero, and a use made at zero changes nothing.
			if( selchara.skillrest_list[user_character_skill_id] > 0 ) {
				//残り回数が0以上なら一回減らす
				--selchara.skillrest_list[user_character_skill_id];
			}

		}
		else {
			//スキル回数辞書にintで指定されたキャラクタースキルIDの参照がなければエラー
			Debug.LogError( "Unknown user_character_skill_id" + user_character_skill_id );
		}
	}

	/// <summary>
	/// エンカウント率UP.
	/// </summary>
	public void up_Encount( MetalActiveSkillParam _skillParam )
	{
		float f = 0.0f;
		// If parsing fails, f stays 0, so the rate multiplier becomes 0.
		if( float.TryParse( _skillParam.master.val, out f ) ) {
		}

		// The parsed value is stored as given here and negated in down_Encount, so a val of "20"
		// stores 20 here and -20 there.
		DungeonInfo.m_multi_encount_rate = f;

		int iduration_type = _skillParam.master.duration_type;
		// Only duration type 1 sets a duration, yet the rate set above stays even for other types.
		switch( iduration_type ) {
		case 1:	// 有効歩数
			int n = 0;
			if( int.TryParse( _skillParam.master.duration_val, out n ) ) {
				DungeonInfo.SetDurationValue( n );
			}

			// Saves the restore data for the area the player is in, so the new rate and duration
			// are kept.
			if( DungeonInfo.m_bMapInside == true ) {
				MapRestore.Save();
			}

			if( DungeonInfo.m_bDungeonInside == true ) {
				DungeonRestore.Save();
			}
			break;

		default:
			Debug.LogError( "Unknown duration_type" + iduration_type );
			break;
		}

	}
	/// <summary>
	/// エンカウント率ダウン.
	/// </summary>
	public void down_Encount( MetalActiveSkillParam _skillParam )
	{
		float f = 0.0f;
		if( float.TryParse( _skillParam.master.val, out f ) ) {
		}

		DungeonInfo.m_multi_encount_rate = -f;

		int iduration_type = _skillParam.master.duration_type;
		switch( iduration_type ) {
		case 1:	// 有効歩数
			int n = 0;
			if( int.TryParse( _skillParam.master.duration_val, out n ) ) {
				DungeonInfo.SetDurationValue( n );
			}

			if( DungeonInfo.m_bMapInside == true ) {
				MapRestore.Save();
			}

			if( DungeonInfo.m_bDungeonInside == true ) {
				DungeonRestore.Save();
			}
			break;

		default:
			Debug.LogError( "Unknown duration_type" + iduration_type );
			break;
		}
		
	}
	
	/// <summary>
	/// 回数型SP回復.
	/// </summary>
	public void recovery_BASE_REPAIR_SP( MetalActiveSkillParam _skillParam, int _iIndex )
	{

		//メインキャラ
		MLLocalCharaData.CHARADATA selchara = MLLocalCharaData.m_data[_iIndex];

		float addMag = 0.0f;
		if( float.TryParse( _skillParam.master.val, out addMag ) ) {
		}

		//チャージアップ　= 大破修理力回復にかかってる比率
		float upratio = this.Get_up_sprecovery_base_repair( m_user_character_id );
		// The larger of the skill value and the passive ratio is used: a val of 20 with an upratio
		// of 35 gives 35.
		if( upratio >= addMag ) {
			addMag = upratio;
		}

		//SP回復比率から実際の値を計算
		int old = 0;
		// With sp_msx_cur at 200 and addMag at 35, newsp is 70.0, and the cast truncates it to 70.
		float newsp = selchara.sp_msx_cur * addMag / 100.0f;
		int sp = (int)newsp;

		//sp計算
		//回復前のsp量を取得
		old = selchara.sp;
		selchara.sp += sp;
		// The gain is capped at the maximum: sp of 180 plus 70 is clamped to 200, and sp becomes
		// the 20 actually gained.
		if( selchara.sp > selchara.sp_msx_cur ) {
			selchara.sp = selchara.sp_msx_cur;
			sp = selchara.sp - old;//実際に回復した量
		}

	}//public void recovery_BASE_REPAIR_SP( MetalActiveSkillParam _skillParam, int _iIndex )

	/// <summary>
	/// SP回復パーセント.
	/// </summary>
	public void recovery_SP_PERCENT( MetalActiveSkillParam _skillParam, int _iIndex )
	{
		
		//メインキャラ
		MLLocalCharaData.CHARADATA selchara = MLLocalCharaData.m_data[_iIndex];
		
		float addMag = 0.0f;
		if( float.TryParse( _skillParam.master.val, out addMag ) ) {
		}
		
		//sp計算
		int old = 0;
		// This uses the same percentage formula as recovery_BASE_REPAIR_SP, but without the
		// passive ratio.
		float newsp = selchara.sp_msx_cur * addMag / 100.0f;
		int sp = (int)newsp;
		//回復前のsp量を取得
		old = selchara.sp;
		selchara.sp += sp;
		if( selchara.sp > selchara.sp_msx_cur ) {
			selchara.sp = selchara.sp_msx_cur;
			sp = selchara.sp - old;//実際に回復した量
		}

	}//public void recovery_SP_PERCENT( MetalActiveSkillParam _skillParam, int _iIndex )


	/// <summary>
	/// スキル"大破修理力回復"の増加比率を取得.
	/// </summary>
	/// <param name="_user_character_id"> user character id</param>
	public float Get_up_sprecovery_base_repair( long _user_character_id )
	{
		float upratio = 0.0f;

		// Walks all of the user's character skills, considers only those of the given character,
		// and lets later qualifying entries overwrite upratio.
		DictionaryUtil.Foreach<long, NR_parts_user_character_skill>( Global.param.user.user_character_skill_list, (KeyValuePair<long, NR_parts_user_character_skill> p) => {

			if( p.Value.user_character_id != _user_character_id ) {
				return;
			}

			NR_parts_mst_skill_detail mst_skill_detail = Get( p.Value.skill_id, p.Value.skill_level );

			// Skills with no master detail row for their id and level are ignored.
			if( mst_skill_detail == null ) return;

			if( mst_skill_detail.skill_effect_id == "up_sprecovery_base_repair" //他のスキルと比較すると条件が緩くなっている
			   && mst_skill_detail.timing_1 == 1 
			   && mst_skill_detail.target_1 == 3
			   && 0 < mst_skill_detail.level) { // レベルが1つでも含まれていたら


				// 使うかどうかの条件
				bool bUsableCondition = false;

				// Only use_condition 0 counts as usable, and every other value is skipped.
				switch( mst_skill_detail.use_condition ) {
				case 0: // _use_conditionにより適用
					bUsableCondition = true;
					break;

				default:
					bUsableCondition = false;
					break;

				}

				// 使用条件を満たせば
				if( bUsableCondition == true ) {
					
					upratio = ParseUtil.ParseFloat( mst_skill_detail.val, false );
				}
			}
		});

		// Returns 0 when no skill qualifies, so the recovery then relies on the master value
		// alone.
		return upratio;

	}//public float Get_up_sprecovery_base_repair( long _user_character_id )


	private NR_parts_mst_skill_detail Get( string skill_id, int skill_level )
	{
		// A linear scan that returns the first detail matching both skill id and level, or null if
		// none does.
		foreach( KeyValuePair<string, NR_parts_mst_skill_detail> p in Global.param.master.mst_skill_detail_list ) {

			NR_parts_mst_skill_detail v = p.Value;
			if( v.skill_id != skill_id ) {
				continue;
			}

			if( v.level != skill_level ) {
				continue;
			}

			return v;
		}
		
		return null;
	}

}//public class MapSkillManager : MonoBehaviour
