/// <summary>
/// ダンジョン内で常にプレイヤーに注視してデータを変動させるクラス
/// エンカウント率、プレイヤーの座標保存の制御等
/// </summary>
using System.Collections;
using UnityEngine;

/// <summary>
/// エンカウント率テーブル
/// </summary>
public class TEncountRateParam
{
	/// <summary>
	/// A row of the encounter table: CalcEncountRate picks the row whose inclusive iMin..iMax range
	/// holds the current rate, and uses iWalkNum as the base step count.
	/// </summary>
	public E_ENCOUNT_RATE eType;	// 状態
	public int iWalkNum;			// エンカウント歩数
	public int iMin;					// 最小歩数
	public int iMax;					// 最大歩数

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TEncountRateParam(){}
	public TEncountRateParam( E_ENCOUNT_RATE _eType, int _iWalkNum, int _iMin, int _iMax )
	{
		eType = _eType;
		iWalkNum = _iWalkNum;
		iMin = _iMin;
		iMax = _iMax;
	}
}

public class DungeonWatchPlayer : MonoBehaviour
{
	// プレイヤーキャラコントローラー
	public DungeonPlayerCharaCtrl m_pcc { get; private set; }

	/// <summary>
	/// Exits of the current room profile, or null when there is no AI or profile; isExit reads the
	/// first two.
	/// </summary>
	DungeoonRoomProfile.EXITDATA[] m_exits;
	
	// ステートマシン
	private SimpleStateMachineWaitCnt m_sm;
	
	// 歩いた距離のカウント
	private float m_len;
	
	// 前回歩いた時のプレイヤー座標を保存
	private Vector3 m_savePos;

	/// <summary>
	/// Seconds spent in S_ENCOUNT_START, compared against the player's wait time.
	/// </summary>
	float m_ftime;
	
	/// <summary>
	/// Horizontal distance that counts as one step.
	/// </summary>
	private float m_minmumLen = 25;
	
	//エンカウント値のランダム格納変数
	int m_iRandMax = 5;

	//エンカウント率テーブル
	public static TEncountRateParam[] ENCOUNT_RATE_TABLE = new TEncountRateParam[]{
		new TEncountRateParam( E_ENCOUNT_RATE.NONE, 0, 0, 0 ),
		new TEncountRateParam( E_ENCOUNT_RATE.LOW, 15, 0, 25 ),
		new TEncountRateParam( E_ENCOUNT_RATE.LITTLE_LOW, 10, 26, 50 ),
		new TEncountRateParam( E_ENCOUNT_RATE.LITTLE_HIGH, 8, 51, 75 ),
		new TEncountRateParam( E_ENCOUNT_RATE.HIGH, 4, 76, 100 ),
	};

	public void SetLimitPositionX( float _pos_Limit_x )
	{
		// Used only by the tutorial clamp in S_START; Start sets -160 for X and 67.6 for Z.
		m_pos_Limit_X = _pos_Limit_x;
	}

	[SerializeField]
	private float m_pos_Limit_X;

	public void SetLimitPositionZ( float _pos_Limit_z )
	{
		m_pos_Limit_Z = _pos_Limit_z;
	}
	[SerializeField]
	private float m_pos_Limit_Z;
	
	// エンカウント率を渡す
	private float m_encount_rate
	{
		// Read live on each access, so changes in DungeonInfo take effect at once.
		get { return DungeonInfo.m_cur_dungeon_encout_rate; }
	}
	
	private void Start()
	{

		m_sm = new SimpleStateMachineWaitCnt();
		// Registers itself, so other classes can call SavePlayerPosition through DungeonInfo.
		DungeonInfo.m_DungeonWatchPlayer = this;
		SetLimitPositionX( -160f );
		SetLimitPositionZ( 67.6f);
		m_sm.Goto( S_IDLE );
	}
	
	private void Update()
	{
		m_sm.Update();
	}
	
	private void ENDOFFADEIN()
	{
		// The only shown entry into S_START.
		m_sm.Goto( S_START );
	}

	private void S_IDLE( bool bFirst )
	{
	}
	
	private void S_START( bool bFirst )
	{
		if ( bFirst )
		{
			// DungeonCharaCtrlオブジェクトを取得
			if ( m_pcc == null )
			{
				m_pcc = transform.parent.GetComponentInChildren<DungeonPlayerCharaCtrl>();
				if ( m_pcc != null )
				{
					// In TQ1 and TQ2 the state stays in S_START. In TQ2 the later updates clamp
					// the player. S_WATCH starts only for TQ3 or when the debug encounter flag is
					// on.
					if ( TQ_MainControl.Dungeon_RoomSet_TQ1 == true )
					{
						return;
					}
					else if ( TQ_MainControl.Dungeon_RoomSet_TQ2 == true )
					{
						return;
					}
					else if ( TQ_MainControl.Dungeon_RoomSet_TQ3 == true )
					{
						m_sm.Goto( S_WATCH );
					}
					else if ( MLDebugDungeon.Encount.m_use == true )
					{
						m_sm.Goto( S_WATCH );
					}
				}
			}
		}
		else
		{
			if ( TQ_MainControl.Dungeon_RoomSet_TQ2 == true )
			{
				if ( m_pcc != null )
				{
					Vector3 lPlayerPos = m_pcc.transform.position;
					// X is capped at the limit and Z is held at or above it; for example, x -150
					// becomes -160, and z 60 becomes 67.6.
					if ( lPlayerPos.x > m_pos_Limit_X )
					{
						m_pcc.transform.position = m_pcc.transform.position.Set_X( m_pos_Limit_X );
					}
					if ( m_pcc.transform.position.z < m_pos_Limit_Z )
					{
						m_pcc.transform.position = m_pcc.transform.position.Set_Z( m_pos_Limit_Z );
					}
				}
			}
		}
	}
	/// <summary>
	/// エンカウント率から歩数を算出する
	/// </summary>
	public void CalcEncountRate()
	{
		// 各初期化
		DungeonInfo.m_now_walk_num = 0;
		DungeonInfo.m_decide_encount_walk_num = 0;

		// エンカウント値に合うテーブルを作成し、歩数を算出
		foreach ( TEncountRateParam param in ENCOUNT_RATE_TABLE )
		{
			// Every row is checked and the last match wins, so a rate of 0 matches both NONE and
			// LOW and ends with LOW. A rate that fits no row leaves the count at 0.
			if ( param.iMin <= m_encount_rate && m_encount_rate <= param.iMax )
			{
				// The random part is an integer from 0 to 4, so a rate of 30 gives LITTLE_LOW and
				// a count of 10 to 14.
				DungeonInfo.m_decide_encount_walk_num = param.iWalkNum + UnityEngine.Random.Range( 0, m_iRandMax );
			}
		}
	}
	
	/// <summary>
	/// プレイヤーの座標を監視する
	/// </summary>
	private void S_WATCH( bool bFirst )
	{
		if ( bFirst == true )
		{
			// The exits are read once on entry, and the starting position is recorded for the
			// distance sums.
			m_exits = null == DungeonInfo.m_ai || DungeonInfo.m_ai.GetCurProf() == null ? null : DungeonInfo.m_ai.GetCurProf().exits;
			m_savePos = m_pcc.transform.position;

		}
		else 
		{
			// Walking is counted only while the debug encounter flag is on.
			if ( MLDebugDungeon.Encount.m_use == false )
			{
				return;
			}

			if( isExit() == true )
			{
				return;
			}

			bool isEncount = false;

			//Y無し座標を作成
			Vector3 saveY0Pos = m_savePos.Zero_Y();
			// The height is dropped, so only horizontal movement adds distance.
			Vector3 keep_Y0Pos = m_pcc.transform.position.Zero_Y();

			//前保存した距離と今回の進んだ距離を合算していく
			float now = m_len + ( ( saveY0Pos ) - keep_Y0Pos ).magnitude;
			//今回の進んだ距離が閾値を超えたら
			if ( now > m_minmumLen )
			{
				//余った距離分を計算しておく。
				m_len = m_len - m_minmumLen;
				//エンカウント率がゼロなら
				if ( m_encount_rate <= 0 )
				{
					// With no encounter rate, a counted step still drains the duration gauge, and
					// the state returns before the saved position is updated.
					isEncount = false;
					DungeonInfo.AddDurationValue( -1 );
					// エンカウント値がゼロなら戦闘は発生しない
					return;
				}
				else
				{
					//ダンジョン内歩数のカウンターをプラス
					DungeonInfo.m_now_walk_num += 1;
					isEncount = true;
				}

			}
			else
			{
				//前保存した距離と今回の進んだ距離が閾値を超えなかった時はそのまま合算した数値を記憶しておく
				m_len = now;
			}

			// 前保存した位置と今回のプレイヤーステートの座標位置を保存
			m_savePos = m_pcc.transform.position;

			// エンカウントしないならここで止める
			if ( isEncount == false )
			{
				return;
			}
			// A battle starts only when the preloaded encounter is valid, the step count has
			// reached m_multi_decide_encount_walk_num (or the rate is 100 or more), and
			// EncountBattleZako succeeds. The duration gauge then drops once for each counted
			// step.
			Debug.Log( DungeonInfo.m_multi_decide_encount_walk_num + "歩以上で敵と遭遇 現在のエンカウント率 : " + DungeonInfo.m_now_walk_num + "/" + DungeonInfo.m_multi_decide_encount_walk_num );

			// エンカウントするなら各判定に入る
			if( isEncount )
			{
				// エンカウント敵が取得できているか
				if ( Battle2PreLoad.IsValidEncount )
				{
					// 規定歩数に達しているか
					if ( DungeonInfo.m_now_walk_num >= DungeonInfo.m_multi_decide_encount_walk_num || m_encount_rate >= 100 )
					{
						// エンカウント敵が存在しているか
						if ( EncountBattleZako() )
							m_sm.Goto( S_ENCOUNT_START );
					}
				}
			}
			// 疾走ゲージ減らすのはエンカウントなしでもいつでも減る
			DungeonInfo.AddDurationValue( -1 );
		}
	}
	
	IEnumerator Stop()
	{
		yield return new WaitForSeconds( 3f );
	}
	
	/// <summary>
	/// 敵エンカウント開始
	/// </summary>
	private void S_ENCOUNT_START( bool bFirst )
	{
		if ( bFirst == true )
		{
			//ダンジョン2Dのビックリマークを削除
			DungeonInfo.m_Player.DispExclamationMark( false );
			if ( DungeonSetup2.V != null )
			{
				// パッドの操作を受け付けないようにする
				DungeonSetup2.V.m_drumPad.Reset();
				// The pad is reset and its events cleared, so no input reaches it during the
				// encounter.
				DungeonSetup2.V.m_drumPad.ClearEvent();
			}
			m_ftime = 0;
			//エンカウントのビックリマーク描画
			DungeonInfo.m_Player.DispBattleExclamationMark( true );

		}
		// Waits the player's wait time, counting from 0, before closing the shutter.
		if ( m_ftime >= DungeonInfo.m_Player.m_fWaitTime )
		{
			m_sm.Goto( S_ENCOUNT );
		}

		m_ftime += Time.deltaTime;
	}

	private void S_ENCOUNT( bool bFirst )
	{
		// The shutter closes once, and S_ENCOUNT_END is reached with 15 as the second Goto
		// argument.
		if ( bFirst == true )
		{
			//ダンジョンのBGMを止める
			AudioManager.StopMusic( DungeonInfo.m_bgm );
			//shatter.js互換の関数
			Battle2Shutter.CLOSE( Battle2Shutter.TYPE.BATTLE_FIN );
			//次のフェーズへ移行
			m_sm.Goto( S_ENCOUNT_END, 15 );
		}
	}
	
	/// <summary>
	/// エンカウント終了処理
	/// </summary>
	private void S_ENCOUNT_END( bool bFirst )
	{
		if ( bFirst == true )
		{
			// The counters and leftover distance are reset, so the next walk starts counting from
			// zero.
			DungeonInfo.m_decide_encount_walk_num = 0;
			DungeonInfo.m_now_walk_num = 0;
			m_len = 0;
			//エンカウントのビックリマーク削除
			DungeonInfo.m_Player.DispBattleExclamationMark( false );
			//戦車ではなくモックに戻す
			DungeonTankLoad.V.ReturnModel();
			//バトルできた・・・とダンジョンへ通知する
			SendMessageUpwards( "LoadBattle" );
		}
	}

	private bool EncountBattleZako()
	{
		// A missing or empty encounter list means no battle; otherwise the encounter id is cleared
		// and the position saved for the return.
		if ( DungeonInfo.m_encount_id_list == null || DungeonInfo.m_encount_id_list.Length <= 0 )
			return false;

		DungeonInfo.m_encount_id = null;
		SavePlayerPosition();

		return true;
	}
	
	/// <summary>
	/// 今のプレイヤーの座標と向いている方向を保存
	/// </summary>
	public void SavePlayerPosition()
	{
		// プレイヤーが取得できていないなら処理しない
		if ( m_pcc == null )
			return;
			
		DungeonInfo.m_encountPos = m_pcc.transform.position;
		// The direction is the world-space offset to the point one local unit ahead of the player.
		DungeonInfo.m_encountDir = m_pcc.transform.TransformPoint( Vector3.forward ) - DungeonInfo.m_encountPos;
	}

	private bool isExit()
	{
		if(m_exits == null)
		{
			return false;
		}

		// Expects at least two exits. The player counts as at an exit within 82 units of either.
		DungeoonRoomProfile.EXITDATA kaidan1 = m_exits[ 0 ];
		DungeoonRoomProfile.EXITDATA kaidan2 = m_exits[ 1 ];
		Vector3 kaiDanPos1;
		float dx, dx2;
		kaiDanPos1 = kaidan1.exitObj.transform.position - m_pcc.transform.position;
		dx = ( kaiDanPos1 ).magnitude;	
		dx2 = ( kaidan2.exitObj.transform.position - m_pcc.transform.position ).magnitude;
		if( dx < 82f )
		{
			return true;
		}
		if( dx2 < 82f )
		{
			return true;
		}

		return false;
	}
}
