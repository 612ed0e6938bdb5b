/*
 * Tracks whether the player is in the main tutorial or in one of up to three tutorial quests, and
 * drives the tutorial's on-screen guidance from that state. The main tutorial's position is the
 * server field tutorial_progress, packed as status * 10000 + sub-step. SetStatus, CompleteStatus
 * and ReportTutorialProgress send a request and replace the user detail from the response.
 * Tutorial quests keep their position only in mst_TutorialQuestProgress. Initialize must run
 * first: it loads the arrow and balloon prefabs and sets the flags that the query methods read.
 * Registered-button lists decide which buttons keep their normal reaction while tutorial control
 * is on, and arrows, one reused balloon and a line-sequencing coroutine show guidance, with
 * mst_bBusy set while a request or lines are pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public static class MLTutorialManager {
	/// <summary>
	/// One registered UIButton entry: the button that keeps its normal reaction while button
	/// control is on, an optional action that ClickBtn runs for it, and whether the entry is
	/// dropped after its first matching click (BtnClick.Once).
	/// </summary>
	public class TutorialBtn {
		public UIButton	m_Btn			= null;
		public BtnClick m_ClickSetting	= BtnClick.Once;
		public System.Action m_Action	= null;

		public TutorialBtn() {}

		/// <summary>
		/// Resets the entry to its defaults; ResetActiveBtnList calls this on every entry before
		/// clearing the list.
		/// </summary>
		public void Destory() {
			this.m_Btn			= null;
			this.m_ClickSetting = BtnClick.Once;
			this.m_Action		= null;
		}
	}

	//svft用
	public class TutorialBtnSwf {
		/// <summary>
		/// Same role as TutorialBtn, but for ButtonUIWrap buttons, which are matched by
		/// instance.uniqueDispId instead of a GameObject instance ID.
		/// </summary>
		public ButtonUIWrap		m_Btn			= null;
		public BtnClick			m_ClickSetting	= BtnClick.Once;
		public System.Action	m_Action		= null;

		public TutorialBtnSwf() {}

		public void Destory() {
			this.m_Btn			= null;
			this.m_ClickSetting = BtnClick.Once;
			this.m_Action		= null;
		}
	}

	//-----------------------------------------------------------------

	//定数
	public static float TUTORIAL_MESSAGE_DELAY = 1.0f;		//delay:秒

	/// <summary>
	/// When true, IsTutorialRun reports every unregistered button; the flag helpers set it with the
	/// mode flags, and ButtonControlEnable sets it alone.
	/// </summary>
	private static bool							mst_bTutorialBtnControl			= false;	//チュートリアルボタン押制御flag
	/// <summary>
	/// True only for the server-tracked main tutorial; false while mst_bTutorial is true means a
	/// tutorial quest is running and its state is local.
	/// </summary>
	private static bool							mst_bMainTutorial				= false;	//メインチュートリアルFlag
	private static bool							mst_bTutorial					= false;	//チュートリアル中Flag
	/// <summary>
	/// Makes Initialize run once; AbortTutorial clears it so the next Initialize reads the progress
	/// again.
	/// </summary>
	private static bool							mst_bTutorialInitialize			= false;	//チュートリアルの初期化flag＆ラインデータ読み込みflag
	/// <summary>
	/// Position inside the current tutorial quest; it is never sent to the server, and outside the
	/// main tutorial SetStatus also writes its target status here.
	/// </summary>
	private static MLConstantEnum.Tutorial		mst_TutorialQuestProgress		= MLConstantEnum.Tutorial.TP_TQ1_START;//チュートリアルクエスト現在の進捗状況
	/// <summary>
	/// Set while a progress request, the completion request, a balloon or a line sequence is
	/// pending; each clears it only in its completion path.
	/// </summary>
	private static bool							mst_bBusy						= false;			//通信中かどうかFlag
	/// <summary>
	/// Sub-step within the current status, added to status * 10000 when progress is sent; it must
	/// stay below 10000 for the split back into status and sub-step to give the same values.
	/// </summary>
	private static int							mst_LowStatus					= 0;
	
	private static readonly float				DontMove						= -99999.0f;
	private static readonly string				OperatorId						= "oprid_00001";

	//バルーンPrefabs
	public static GameObject	m_Arrow					= null;
	public static GameObject	m_AdvBalloonPref		= null;
	/// <summary>
	/// The single live balloon, created on first use from m_AdvBalloonPref and reused until
	/// RemoveBallon destroys it.
	/// </summary>
	private static GameObject	m_AdvBalloon			= null;

	//登録されているボタンリスト
	private static List<TutorialBtn>	mst_BtnList		= null;
	/// <summary>
	/// Null until the first SetActiveBtn or SetActiveBtnSwf call; the lookups treat a null list as
	/// having no registered buttons.
	/// </summary>
	private static List<TutorialBtnSwf> mst_BtnListSwf  = null;

	//生成された矢印
	private static List<GameObject>		m_Arrows = new List<GameObject>();	
	
	//-----------------------------------------------------------------

	//外部公開用プロパティ
	public static bool	bTutorialBtnControl {
		get { return( mst_bTutorialBtnControl ); }
	}
	//外部公開用プロパティ
	public static bool	bMainTutorial {
		get { return ( mst_bMainTutorial ); }
	}
	//外部公開用プロパティ
	public static bool	bTutorial {
		get { return( mst_bTutorial ); }
	}
	//外部公開用プロパティ
	public static int	LowStatus {
		get { return( mst_LowStatus ); }
	}
	

	//------------------------------------------------------------------

	//チュートリアル中かどうかを返します
	public static bool IsTutorial() {
		// Needs both the debug switch and the runtime flag, so this can be false while
		// mst_bTutorial is true.
		return ( MLDebugPrimary.USE_TUTORIAL.m_use && mst_bTutorial );
	}

	//メインチュートリアルが完了しているかを返す
	public static bool IsFinishedMainTutorial() {
		//完了
		if( (int)_getTutorialStatusByTutorialProgress(Global.param.user.user_detail.tutorial_progress) >= (int)MLConstantEnum.Tutorial.TP_END ) {
			// Compares the status part of the server progress with TP_END by integer value, so any
			// status at or past TP_END counts as finished.
			return ( true );
		}	
		return ( false );
	}

	//通信中かどうかを返します
	public static bool IsBusy() {
		return ( mst_bBusy );
	}
	
	//現在のチュートリアルステータスを返します
	public static MLConstantEnum.Tutorial GetTutorialStatus() {
		//チュートリアルクエスト中の場合は、
		if( false == mst_bMainTutorial && bTutorial != false ) {
			//チュートリアルクエスト中の場合
			return ( mst_TutorialQuestProgress );	//現在のチュートリアル進捗ステータスを返す
		}
		
		//メインチュートリアル中の場合、
		return ( ExchangeProgressToEnum( Global.param.user.user_detail.tutorial_progress ) );
	}

	//チュートリアルを中断する
	public static void AbortTutorial() {
		// Clears all three mode flags; clearing mst_bTutorialInitialize too lets a later
		// Initialize evaluate the progress again.
		_tutorialFlasDisable();
		mst_bTutorialInitialize = false;
	}

	//指定されたチュートリアルステータスの次のステータスを返します
	private static MLConstantEnum.Tutorial GetNextTutorialStatus( MLConstantEnum.Tutorial i_TutorialStatus ) {
		//次のチュートリアルステータスを作成
		int TutorialCnt		= 0;
		// Finds the given status's position in Enum.GetValues order, which ascends by underlying
		// value, and returns the value one position later.
		int TutorialIndex	= 0;		
		foreach( var TutorialStatus in Enum.GetValues( typeof(MLConstantEnum.Tutorial)) ) {
			if( TutorialStatus.Equals( i_TutorialStatus ) ) {
				TutorialCnt = TutorialIndex;
				break;
			}
			TutorialIndex++;
		}
		// If the status is not found, TutorialCnt stays 0, so the second value is returned.
		TutorialCnt++;	//次のチュートリアルを決定
		// At the last value the index would run past the end; it is stepped back, so the last
		// status maps to itself.
		if( TutorialCnt >= Enum.GetValues( typeof(MLConstantEnum.Tutorial)).Length ) {
			TutorialCnt--;
		}
		MLConstantEnum.Tutorial NextTutorialStatus = (MLConstantEnum.Tutorial)Enum.GetValues(typeof(MLConstantEnum.Tutorial)).GetValue(TutorialCnt);
		return ( NextTutorialStatus );
	}

	//チュートリアルの進捗をサーバに報告する
	public static void ReportTutorialProgress( int i_LowStatus, System.Action i_EndCallBack=null ) {
		// The sub-step is stored in every mode, but only the main tutorial sends it, by re-sending
		// the current server status; for example, status 4 with sub-step 2 becomes 40002.
		mst_LowStatus = i_LowStatus;
		if( mst_bMainTutorial != false ) {
			SetStatus( _getTutorialStatusByTutorialProgress( Global.param.user.user_detail.tutorial_progress ), i_EndCallBack );
		}
	}

	//LowStatusを返す
	public static int GetLowStatus() {
		// In the main tutorial the sub-step is decoded from the server progress; otherwise the
		// locally stored one is returned.
		if( mst_bMainTutorial != false ) {
			return ( _getLowWordStatusByTutorialProgress( Global.param.user.user_detail.tutorial_progress ) );
		}
		return ( mst_LowStatus );
	}

	//現在のチュートリアルクエスト情報を返す
	public static TutotialQuest GetTutorialQuest() {
		// Maps the current status's quest number (1 to 3, or 0 for a status outside the quests) to
		// TutotialQuest; any other number leaves NONE.
		TutotialQuest TutorialQuest = TutotialQuest.NONE;
		int Number = _getTutorialQuestNumber( GetTutorialStatus() );
		switch( Number ) {
		case 0: TutorialQuest = TutotialQuest.NONE; break;
		case 1: TutorialQuest = TutotialQuest.TQ_1;	break;
		case 2: TutorialQuest = TutotialQuest.TQ_2; break;
		case 3: TutorialQuest = TutotialQuest.TQ_3; break;
		}
		return ( TutorialQuest );
	}

	//実行するステータスかを返す
	public static bool ShouldRunStatus( MLConstantEnum.Tutorial i_TutorialState ) {		
		//チュートリアルクエスト中の場合、
		if( mst_bMainTutorial == false && mst_bTutorial != false
		&&	_isMatchNumberOfTutorialQuest( i_TutorialState ) != false ) {
			// In an active quest whose number matches, only the exact quest position counts; a
			// matching quest at another position returns false without checking the server
			// progress.
			if( i_TutorialState == mst_TutorialQuestProgress ) {
				return ( true );
			}
		}
		//メインチュートリアル中の場合、
		else if( i_TutorialState == _getTutorialStatusByTutorialProgress( Global.param.user.user_detail.tutorial_progress ) ) {
			return ( true );
		}
		return ( false );
	}

	//送信するチュートリアル進評価数を生成する
	private static int _getResultantProgressNumber( MLConstantEnum.Tutorial i_TutorialStatus ) {
		// Packs status and sub-step into one number: an enum value of 3 with mst_LowStatus 25
		// gives 30025.
		return ( (int)i_TutorialStatus * 10000 + mst_LowStatus );
	}

	//チュートリアル進捗数値からチュートリアルステータスに変換する
	private static MLConstantEnum.Tutorial _getTutorialStatusByTutorialProgress( int i_TutorialProgressNum ) {
		// Zero means no progress has been recorded and maps straight to TP_START.
		if( i_TutorialProgressNum == 0 ) {
			return ( MLConstantEnum.Tutorial.TP_START );
		}
		// Integer division drops the sub-step: 30025 / 10000 = 3, and that number is parsed back
		// into the enum from its string.
		int Num = i_TutorialProgressNum / 10000;
		MLConstantEnum.Tutorial TutorialStatus = MLConstantEnum.Tutorial.TP_START;
		try{
			TutorialStatus = (MLConstantEnum.Tutorial)Enum.Parse( typeof(MLConstantEnum.Tutorial), Num.ToString() );
		} catch( Exception e ) {
			// On a parse exception the error is reported and TP_START is returned.
			MLSceneBase.ErrorProcess( e, ERROR.SYSTEM_UNEXPECTED_EXCEPTION );
		}
		return ( TutorialStatus );
	}

	//チュートリアル進捗数値から下位ステータスに変換する
	private static int _getLowWordStatusByTutorialProgress( int i_TutorialProgressNum ) {
		if( i_TutorialProgressNum == 0 ) {
			return ( 0 );
		}
		int Num = i_TutorialProgressNum;
		List<int> DigitList = new List<int>();
		// Collects the four lowest decimal digits, least significant first, then rebuilds them;
		// for a non-negative value this equals the value modulo 10000, so 30025 gives digits 5, 2,
		// 0, 0 and the result 25.
		for( int i = 0; i < 4; i++ ) {
			if( Num != 0 ) {
				DigitList.Add( Num%10 );
			}
			else {
				DigitList.Add( 0 );
			}
			Num /= 10;
		}
		int Result = 0;
		DigitList.Do((num,index)=>{
			Result += num * (int)Math.Pow( 10, index );
		});
		return ( Result );
	}

	//チュートリアル進捗数値からローカル列挙に変換する
	public static MLConstantEnum.Tutorial ExchangeProgressToEnum( int i_Progress ) {
		return ( _getTutorialStatusByTutorialProgress( i_Progress ) );
	}

	//チュートリアルステータスダンプ
	public static void DumpProgress() {	//デバッグ用
		MLConstantEnum.Tutorial Status = _getTutorialStatusByTutorialProgress( Global.param.user.user_detail.tutorial_progress );
		int LowStatus				 = _getLowWordStatusByTutorialProgress( Global.param.user.user_detail.tutorial_progress );
	}
	
	//--------------------------------------------------------------------------------------------------

	//チュートリアルの初期化
	public static void Initialize( bool i_bDebug=false, MLConstantEnum.Tutorial i_DebugStatus=MLConstantEnum.Tutorial.TP_END ) {

		//チュートリアル管理を初期かしているならば終了
		if( true == mst_bTutorialInitialize ) {
			// Later calls return here even with other debug arguments, until AbortTutorial clears
			// the flag.
			return;
		}

		//チュートリアルのバルーンと矢印を取得
		m_Arrow = Resources.Load( "Prefabs/Common/NGUI/TuArrow" ) as GameObject;
		m_AdvBalloonPref = Resources.Load( "Prefabs/Common/NGUI/TuBalloon" ) as GameObject;

		//デバッグ時チュートリアルフラグをリセットと、進捗を巻き戻し
		if( Global.isMetalDebug == true && i_bDebug != false ) {
			// Debug path: rebuilds the user detail from the current values, replacing only
			// tutorial_progress with the packed i_DebugStatus, which uses whatever mst_LowStatus
			// holds as the sub-step.
			NR_parts_user_detail user_detail = new NR_parts_user_detail();
			user_detail.initialize(new Dictionary<object, object>(){
				{ "user_id",				Global.param.user.user_detail.user_id },
				{ "comment",				Global.param.user.user_detail.comment },
				{ "appeal_comment",			Global.param.user.user_detail.appeal_comment },
				{ "operator_id",			Global.param.user.user_detail.operator_id },
				{ "title_id",				Global.param.user.user_detail.title_id },
				{ "user_team_id",			Global.param.user.user_detail.user_team_id },
				{ "helper_user_id",			Global.param.user.user_detail.helper_user_id },
				{ "tutorial_progress",		_getResultantProgressNumber( i_DebugStatus ) },
				{ "store_max",				Global.param.user.user_detail.store_max },
				{ "team_max",				Global.param.user.user_detail.team_max },
				{ "character_max",			Global.param.user.user_detail.character_max },
				{ "develop_max",			Global.param.user.user_detail.develop_max },
				{ "dismantle_max",			Global.param.user.user_detail.dismantle_max },
				{ "friend_max",				Global.param.user.user_detail.friend_max }
			});
			Global.param.user.SetUserDetail( user_detail );

			// With the default TP_END the progress is rewritten to the end and the flags stay off.
			if( i_DebugStatus != MLConstantEnum.Tutorial.TP_END ) {//デバッグ時開始地点が指定されている場合
				_tutorialFlagsEnable();	//チュートリアルFlagをEnableに	
			}
		}//チュートリアルをチェック
		else if( Global.isMetalDebug == false || (Global.isMetalDebug == true && MLDebugPrimary.USE_TUTORIAL.m_use == true) ) {
			// Turns the main tutorial on only when the server status is below TP_END and the user
			// status is 0, then resumes the stored sub-step.
			if( (int)MLConstantEnum.Tutorial.TP_END > (int)_getTutorialStatusByTutorialProgress(Global.param.user.user_detail.tutorial_progress) && 0 == Global.param.user.user.status ) {
				_tutorialFlagsEnable();	//チュートリアルFlagをEnableに	
				mst_LowStatus = _getLowWordStatusByTutorialProgress( Global.param.user.user_detail.tutorial_progress );
			}
		}
		//デバッグ時メッセージの速度を調整
		if( Global.isMetalDebug ) {
			// Only the debug build changes the delay; otherwise it keeps its current value.
			if( MLDebugPrimary.USE_TU_ME_FAST.m_use ) {
				TUTORIAL_MESSAGE_DELAY = 0.1f;
			}else {
				TUTORIAL_MESSAGE_DELAY = 1.0f;
			}
		}
		//初期化済みにセットする
		mst_bTutorialInitialize = true;
	}

	//指定されたステータスからチュートリアルクエストを始める
	public static void StartTutorialQuest( MLConstantEnum.Tutorial i_Progress ) {
		// Only the three quest start statuses are accepted; any other value leaves the state
		// unchanged.
		switch( i_Progress ) {
		case MLConstantEnum.Tutorial.TP_TQ1_START:
		case MLConstantEnum.Tutorial.TP_TQ2_START:
		case MLConstantEnum.Tutorial.TP_TQ3_START:
			{
				// Loads the prefabs if needed; this does nothing when Initialize has already run.
				Initialize();
				mst_TutorialQuestProgress	= i_Progress;
				mst_LowStatus				= 0;
				// Sets mst_bTutorial and button control but leaves mst_bMainTutorial off, which
				// routes GetTutorialStatus, SetStatus and ShouldRunStatus to the local quest
				// progress.
				_tutorialQuestFlagsEnable();
			}
			break;
		}
	}

	//指定されたステータスからチュートリアルクエストを終了する
	public static void EndTutorialQuest( MLConstantEnum.Tutorial i_Progress ) {
		// Only the three quest end statuses are accepted; the position is recorded before the
		// flags are considered.
		switch( i_Progress ) {
		case MLConstantEnum.Tutorial.TP_TQ1_END:
		case MLConstantEnum.Tutorial.TP_TQ2_END:
		case MLConstantEnum.Tutorial.TP_TQ3_END:
			{
				mst_TutorialQuestProgress	= i_Progress;
				// The flags are cleared only when no main tutorial is running, so ending a quest
				// cannot switch the main tutorial off.
				_tutorialQuestFlagsDisable();	
			}
			break;
		}
	}
	
	//次のチュートリアルステータスにめくる
	public static void CompleteStatus( System.Action i_EndCallBack = null ) {
		//チュートリアル中じゃないならメインチュートリアルが終わっている
		MLConstantEnum.Tutorial TutorialStatus = MLConstantEnum.Tutorial.TP_START;
		// Chooses the source: server progress while the main tutorial is unfinished, or the local
		// quest position afterwards when a quest is running; otherwise it returns without calling
		// i_EndCallBack.
		if( IsFinishedMainTutorial() != false ) {
			if( mst_bTutorial != false && mst_bMainTutorial == false ) {
				TutorialStatus = mst_TutorialQuestProgress;	//現在のチュートリアルクエストステータス
			}else {
				return;
			}
		}else {
			TutorialStatus = ExchangeProgressToEnum( Global.param.user.user_detail.tutorial_progress );	//現在のチュートリアルステータス
		}
		MLConstantEnum.Tutorial NextTutorialStatus = GetNextTutorialStatus( TutorialStatus );		

		// Each new status starts at sub-step 0, so the packed value is the status times 10000.
		mst_LowStatus = 0;
		SetStatus( NextTutorialStatus, i_EndCallBack );	//チュートリアル進捗を報告
	}

	//指定されたステータスから始める
	public static void SetStatus( MLConstantEnum.Tutorial i_TutorialState, System.Action i_EndCallBack = null ) {
		// Main tutorial: the packed progress is sent and the user detail is replaced from the
		// response, so the new status becomes visible only when the callback runs.
		if( mst_bMainTutorial != false ) {
			mst_bBusy = true;
			
			int Progress = _getResultantProgressNumber( i_TutorialState );
			NReq_tutorial_update_tutorial request = new NReq_tutorial_update_tutorial();
			request.start( Progress, (NReq_tutorial_update_tutorial.ResponseData res) => {
				// Runs before the error check, so the input block is lifted on every response; on
				// an error it returns before clearing mst_bBusy or calling i_EndCallBack.
				InteractionBlocker.End();//ブロックを解除する

				//エラーチェック
				if( true == ErrorCheck.ResponceErrorCheck( res.header, true ) ) { return; }

				Global.param.user.SetUserDetail( res.user_detail );

				mst_bBusy = false;
				if( i_EndCallBack != null ) {
					i_EndCallBack();
				}
			});
			// Started after request.start; the response handler releases it.
			InteractionBlocker.Start();	//API実行中のみ、ページ内の操作をブロックする

		}else {				
			// Quest or no tutorial: the status is applied locally at once and the callback is
			// invoked synchronously.
			mst_LowStatus = 0;
			mst_TutorialQuestProgress = i_TutorialState;
			if( i_EndCallBack != null ) {
				i_EndCallBack();
			}
		}
	}

	//ステータスを強制設定（チュートリアルチェックなし）
	public static void SetStatusForce( MLConstantEnum.Tutorial i_TutorialState, System.Action i_EndCallBack = null ) {
		// Same request flow as the main-tutorial path of SetStatus, sent regardless of the
		// tutorial flags.
		mst_bBusy = true;

		int Progress = _getResultantProgressNumber( i_TutorialState );
		NReq_tutorial_update_tutorial request = new NReq_tutorial_update_tutorial();
		request.start( Progress, (NReq_tutorial_update_tutorial.ResponseData res) => {
			InteractionBlocker.End();//ブロックを解除する

			//エラーチェック
			if( true == ErrorCheck.ResponceErrorCheck( res.header, true ) ) { return; }

			Global.param.user.SetUserDetail( res.user_detail );

			mst_bBusy = false;
			if( i_EndCallBack != null ) {
				i_EndCallBack();
			}
		});
		InteractionBlocker.Start();	//API実行中のみ、ページ内の操作をブロックする
	}

	//メインチュートリアルレポート
	public static void MainTutorialComplete( System.Action i_EndCallBack = null ) {
		mst_bBusy = true;

		// The loading display is hidden only at the end of the voice-loading callback.
		MLLoading.ShowForNested();
		NReq_tutorial_complete_tutorial request = new NReq_tutorial_complete_tutorial();
		request.start( 
			(NReq_tutorial_complete_tutorial.ResponseData res)=>{
				InteractionBlocker.End();//ブロックを解除する

				//エラーチェック
				if( true == ErrorCheck.ResponceErrorCheck( res.header, true ) ) { return; }

				// The user record is always replaced; the item, parameter, tool and voice-pack
				// data only when the response contains them.
				Global.param.user.SetUser( res.user );
				
				if( res.user_get_item != null ) {
					Global.param.user.SetUserGetItemList( res.user_get_item );
				}
				if( res.user_param != null ) {
					Global.param.user.SetUserParam( res.user_param );
				}
				if( res.user_tool != null ) {
					Global.param.user.SetUserToolList( res.user_tool, true );
				}
				if( res.user_voice_pack != null ) {
					Global.param.user.SetUserVoicePackList( res.user_voice_pack );
				}
				
				List<string> voicePacks = new List<string>();
				// Collects the voice pack IDs from the whole stored list, including packs set just
				// above, for AudioManager.AddVoices.
				Global.param.user.user_voice_pack_list.Do((voicePack)=>{
					voicePacks.Add(voicePack.Value.voice_pack_id);
				});
				AudioManager.AddVoices(voicePacks,()=>{
					//チュートリアルをDisableにする
					_tutorialFlasDisable();
					
					mst_bBusy = false;
					if( i_EndCallBack != null ) {
						i_EndCallBack();
					}
	
					MLLoading.HideForNested();
				});
			}
		);
		
		InteractionBlocker.Start();	//API実行中のみ、ページ内の操作をブロックする
	}

	//----------------------------------------------------------------------------------

	//メインチュートリアルEnbale
	private static void _tutorialFlagsEnable() {
		mst_bMainTutorial			= true;
		mst_bTutorial				= true;
		mst_bTutorialBtnControl		= true;
	}
	//メインチュートリアルDisable
	private static void _tutorialFlasDisable() {
		mst_bMainTutorial			= false;
		mst_bTutorial				= false;
		mst_bTutorialBtnControl		= false;
	}

	//チュートリアルクエストEnbale
	private static void _tutorialQuestFlagsEnable() {
		mst_bTutorial				= true;
		mst_bTutorialBtnControl		= true;
	}

	//チュートリアルクエストDisable
	private static void _tutorialQuestFlagsDisable() {
		if( mst_bMainTutorial == false ) {
			mst_bTutorialBtnControl		= false;
			mst_bTutorial				= false;
		}
	}

	//チュートリアルクエスト管理ステータスと指定されたステータスから
	//退役クエストのステータスと同じかを返す
	private static bool _isMatchNumberOfTutorialQuest( MLConstantEnum.Tutorial i_TutorialQuestStatus ) {
		// True when both statuses belong to the same quest number; two statuses outside the quests
		// both give 0 and also match.
		if( _getTutorialQuestNumber( i_TutorialQuestStatus ) == _getTutorialQuestNumber( mst_TutorialQuestProgress ) ) {
			return ( true );
		}
		return ( false );
	}

	//指定された退役クエストのステータスが、何退役クエストか返す
	private static int _getTutorialQuestNumber( MLConstantEnum.Tutorial i_TutorialQuestStatus ) {
		// Groups every status of a quest under its number; any status not listed gives 0.
		int CorrespondNumber = 0;	//0は退役クエストで無い(初期化されていないから)
		switch( i_TutorialQuestStatus ) {
		case MLConstantEnum.Tutorial.TP_TQ1_START:
		case MLConstantEnum.Tutorial.TP_TQ1_GO_MAP:
		case MLConstantEnum.Tutorial.TP_TQ1_MAP:
		case MLConstantEnum.Tutorial.TP_TQ1_DUNGEON:
		case MLConstantEnum.Tutorial.TP_TQ1_GO_HUNTER_OFFICE:
		case MLConstantEnum.Tutorial.TP_TQ1_GET_REWARD:
		case MLConstantEnum.Tutorial.TP_TQ1_GO_MYPAGE:
		case MLConstantEnum.Tutorial.TP_TQ1_END : CorrespondNumber = 1; break;

		case MLConstantEnum.Tutorial.TP_TQ2_START:
		case MLConstantEnum.Tutorial.TP_TQ2_MYPAGE:
		case MLConstantEnum.Tutorial.TP_TQ2_MAP:
		case MLConstantEnum.Tutorial.TP_TQ2_DUNGEON:
		case MLConstantEnum.Tutorial.TP_TQ2_GO_HUNTER_OFFICE:
		case MLConstantEnum.Tutorial.TP_TQ2_GET_REWARD:
		case MLConstantEnum.Tutorial.TP_TQ2_GO_MYPAGE:
		case MLConstantEnum.Tutorial.TP_TQ2_END : CorrespondNumber = 2; break;

		case MLConstantEnum.Tutorial.TP_TQ3_START:
		case MLConstantEnum.Tutorial.TP_TQ3_GO_MAP:
		case MLConstantEnum.Tutorial.TP_TQ3_GO_DEUNGEON:
		case MLConstantEnum.Tutorial.TP_TQ3_DUNGEON:
		case MLConstantEnum.Tutorial.TP_TQ3_DUNGEON2:
		case MLConstantEnum.Tutorial.TP_TQ3_GO_HUNTER_OFFICE:
		case MLConstantEnum.Tutorial.TP_TQ3_GET_REWARD:
		case MLConstantEnum.Tutorial.TP_TQ3_GO_MYPAGE:
		case MLConstantEnum.Tutorial.TP_TQ3_END : CorrespondNumber = 3; break;
		}
		return ( CorrespondNumber );
	}

	//--------------------------------------------------------------------------------------------
	
	//チュートリアルボタンをロックにする
	public static void ButtonControlEnable( bool i_bEnable ) {
		// Sets only the button-control flag, leaving the tutorial mode flags untouched.
		mst_bTutorialBtnControl	   = i_bEnable;
	}	

	//指定されたボタンを制御できるかどうかを返します
	public static bool IsTutorialRun( UIButton i_Btn ) {
		//チュートリアルボタンのロック制御中ではないならfalse(通常のボタンリアクション)
		if( mst_bTutorialBtnControl == false ) {
			// With control off, every button keeps its normal reaction.
			return ( false );
		}
		//指定されたボタンがNUllならばtrue
		if( null == i_Btn ) {
			// A null button is reported as controlled.
			return ( true );
		}
		//指定されたボタンが登録されているボタンならばfalse(通常のボタンリアクション)
		if( CheckActiveBtn(i_Btn) != false ) {
			return ( false );
		}		
		//登録されていないボタンならばtrue
		return ( true );
	}

	//ボタンのリストをリセットする
	public static void ResetActiveBtnList() {
		//uint
		if( mst_BtnList != null ) {
			mst_BtnList.Do( btn => btn.Destory() );
			mst_BtnList.Clear();
		}
		//svft
		if( mst_BtnListSwf != null ) {
			mst_BtnListSwf.Do( btn => btn.Destory() );
			mst_BtnListSwf.Clear();
		}
	}
	
	//指定されたボタンが登録されているかを調べます
	public static bool CheckActiveBtn( UIButton i_Btn ) {
		//ボタンリストがNULLならばfalseを返す
		if( null == mst_BtnList ) {
			return ( false );
		}
		bool result = false;
		// Matches by GameObject instance ID and skips entries whose button is null or destroyed,
		// since Unity's == treats destroyed objects as null.
		mst_BtnList.Do(btn=>{
			if( null == btn || null == btn.m_Btn ) { return; }
			if( btn.m_Btn.gameObject.GetInstanceID() == i_Btn.gameObject.GetInstanceID() ) {
				result = true;
			}
		});
		return ( result );
	}

	//操作可能なボタンを登録する
	public static void SetActiveBtn( UIButton i_Btn, System.Action i_Action=null, BtnClick i_Setting=BtnClick.Once ) {
		//チュートリアールボタンリストが生成されていないなら生成する
		if( null == mst_BtnList ) {
			mst_BtnList = new List<TutorialBtn>();
		}
		//NULLボタンを削除
		RemoveNullBtns();
		//ボタンを登録
		TutorialBtn tb = new TutorialBtn();
		tb.m_Btn			= i_Btn;
		tb.m_ClickSetting	= i_Setting;
		tb.m_Action			= i_Action;
		// An unregistered or null button is appended; a registered one has its entry replaced, so
		// each button holds at most one entry with the latest action and click setting. A null
		// entry remains until the next call's RemoveNullBtns purges it.
		if( null == i_Btn || !CheckActiveBtn( i_Btn ) ) {
			mst_BtnList.Add( tb );
		}else {
			mst_BtnList.Do((btn,index)=>{//設定を上書きする
				if( null == btn.m_Btn ) { return; }
				if( btn.m_Btn.gameObject.GetInstanceID() == i_Btn.gameObject.GetInstanceID() ) {
					mst_BtnList[index] = tb;
				}
			});
		}
	}

	//削除予定のデータがNULLならば、リストから削除する
	private static void RemoveNullBtns() {
		//削除対象のIndexを探す
		List<int>	IndexList	= new List<int>();
		// Gathers the indices of entries whose button is null or destroyed.
		mst_BtnList.Do((btn,index)=>{//削除対象のボタンやデータはリストから削除をする
			if( null == btn || null == btn.m_Btn ) {	IndexList.Add( index );	}
		});
		//削除
		IndexList.Reverse();
		// Indices are removed from highest to lowest so earlier removals don't shift later ones;
		// removing 1 before 3 would move 3 to index 2.
		IndexList.Do(index=>{ mst_BtnList.RemoveAt(index); });
	}

	//指定されたボタンをボタンリストから削除する
	public static void UnSetActiveBtn( UIButton i_Btn ) {
		//NULLチェック
		if( null == mst_BtnList ) {
			return;
		}
		
		int delIndex = -1;
		mst_BtnList.Do((btnData,index)=>{//削除対象のボタンデータを探す
			if( null == btnData ) { return; }
			// Compares the UIButton components' instance IDs; if several entries match, only the
			// last one found is removed.
			if( btnData.m_Btn.GetInstanceID() == i_Btn.GetInstanceID() ) {
				delIndex = index;
			}
		});
		//対象が見つかったら削除
		if( delIndex != -1 ) {
			mst_BtnList.RemoveAt(delIndex);		
		}
	}
	
	//指定されたボタンが押されたよーん♪←いいか？
	public static void ClickBtn( UIButton i_Btn ) {
		//NULLチェック
		if( null == mst_BtnList ) {
			return;
		}
		
		int delIndex = -1;
		mst_BtnList.Do((btn,index)=> {
			// Runs the stored action of each matching entry during the walk; a Once entry is
			// removed after the walk, so the list is not changed while it is being walked.
			if( btn.m_Btn.gameObject.GetInstanceID() == i_Btn.gameObject.GetInstanceID() ) {
				//登録しておいったアクションがあるなら呼び出す
				if( btn.m_Action != null ) {
					btn.m_Action();	
				}
				//一回ならばボタンを削除するようにする
				if( btn.m_ClickSetting == BtnClick.Once ) {
					delIndex = index;
				}
			}
		});
		//見つかった場合は削除
		if( delIndex != -1 ) {
			mst_BtnList.RemoveAt(delIndex);
		}
	}

	//--------------------------------------------------------------------------------------------
	//svft 

	//指定されたボタンを制御できるかどうかを返します
	public static bool IsTutorialRunSwfBtn( ButtonUIWrap i_BtnSwf ) {
		//チュートリアル中かどうかをチェック
		if( false == mst_bTutorial ) {
			// Gated by mst_bTutorial instead of the button-control flag, so ButtonControlEnable
			// does not affect ButtonUIWrap buttons.
			return ( false );
		}
		//指定されたボタンが登録されているボタンならばfalse(通常のボタンリアクション)
		if( CheckActiveBtnSwf(i_BtnSwf) != false ) {
			return ( false );
		}		
		//登録されていないボタンならばtrue
		return ( true );
	}
	
	//指定されたボタンが登録されているかを調べます
	public static bool CheckActiveBtnSwf( ButtonUIWrap i_Btn ) {
		//ボタンリストがNULLならばfalseを返す
		if( null == mst_BtnListSwf ) {
			return ( false );
		}
		bool result = false;
		mst_BtnListSwf.Do(btn=>{
			if( null == btn || null == btn.m_Btn ) { return; }
			// Buttons are identified by instance.uniqueDispId, not by object identity.
			if( btn.m_Btn.instance.uniqueDispId == i_Btn.instance.uniqueDispId ) {
				result = true;
			}
		});
		return ( result );
	}

	//操作可能なボタンを登録する
	public static void SetActiveBtnSwf( ButtonUIWrap i_Btn, System.Action i_Action=null, BtnClick i_Setting=BtnClick.Once ) {
		//チュートリアールボタンリストが生成されていないなら生成する
		if( null == mst_BtnListSwf ) {
			mst_BtnListSwf = new List<TutorialBtnSwf>();
		}
		//ボタンを登録
		TutorialBtnSwf tb = new TutorialBtnSwf();
		tb.m_Btn			= i_Btn;
		tb.m_ClickSetting	= i_Setting;
		tb.m_Action			= i_Action;
		// Unlike SetActiveBtn, no null entries are purged before registering.
		if( null == i_Btn || !CheckActiveBtnSwf( i_Btn ) ) {
			mst_BtnListSwf.Add( tb );
		}else {
			mst_BtnListSwf.Do((btn,index)=>{//設定を上書きする
				if( null == btn.m_Btn ) { return; }
				if( btn.m_Btn.instance.uniqueDispId == i_Btn.instance.uniqueDispId ) {
					mst_BtnListSwf[index] = tb;
				}
			});
		}
	}
	 
	//指定されたボタンをボタンリストから削除する
	public static void UnSetActiveBtnSwf( ButtonUIWrap i_Btn ) {
		//NULLチェック
		if( null == mst_BtnListSwf ) {
			return;
		}

		int delIndex = -1;
		mst_BtnListSwf.Do((btnData,index)=>{//削除対象のボタンデータを探す
			if( null == btnData ) { return; }
			if( btnData.m_Btn.instance.uniqueDispId == i_Btn.instance.uniqueDispId ) {
				delIndex = index;
			}
		});
		//対象が見つかったら削除
		if( delIndex != -1 ) {
			mst_BtnListSwf.RemoveAt(delIndex);
		}
	}
	
	//指定されたボタンが押されたよーん♪←いいか？
	public static void ClickBtnSwf( ButtonUIWrap i_Btn ) {
		//NULLチェック
		if( null == mst_BtnListSwf ) {
			return;
		}
		
		int delIndex = -1;
		mst_BtnListSwf.Do((btn,index)=> {
			if( btn.m_Btn.instance.uniqueDispId == i_Btn.instance.uniqueDispId ) {
				//登録しておいったアクションがあるなら呼び出す
				if( btn.m_Action != null ) {
					btn.m_Action();	
				}
				//一回ならばボタンを削除するようにする
				if( btn.m_ClickSetting == BtnClick.Once ) {
					delIndex = index;
				}
			}
		});
		//見つかった場合は削除
		if( delIndex != -1 ) {
			// Removes the entry found at delIndex by reference.
			mst_BtnListSwf.Remove( mst_BtnListSwf[delIndex] );
		}
	}

	//--------------------------------------------------------------------------------------------

	//指定した座標に矢印を生成する
	public static int ShowArrow( Arrow i_ArrowKind, float i_X, float i_Y ) {
		return ( _showArrow( i_ArrowKind, i_X, i_Y ) );
	}

	//指定した座標に矢印を生成する
	public static int ShowArrow( Arrow i_ArrowKind, Vector3 i_Pos ) {
		return ( _showArrow( i_ArrowKind, i_Pos.x, i_Pos.y ) );
	}

	/// <summary>
	/// Creates an arrow under the static UI root, records it, and returns its instance ID as the
	/// handle for GetArrowObject and HideArrow; the Vector3 overload drops z.
	/// </summary>
	private static int _showArrow( Arrow i_ArrowKind, float i_X, float i_Y ) {
		//矢印座標作成
		Vector2 pos			= new Vector2( i_X, i_Y );
		//矢印生成
		GameObject arrow	= GameObject.Instantiate( m_Arrow ) as GameObject;
		UIStaticRoot.AddChildStaticUIRoot( arrow );
		arrow.GetComponent<ArrowController>().Initialize( i_ArrowKind, pos );

		//矢印をリストに登録
		if( m_Arrows == null ) {
			// Recreated here after HideArrowAll has set the list to null.
			m_Arrows = new List<GameObject>();
		}
		m_Arrows.Add( arrow );

		//生成された矢印のインスタンスIDを返す
		return ( arrow.GetInstanceID() );
	}

	//指定されたインスタンスIDから矢印オブジェクトを取得する
	public static GameObject GetArrowObject( int i_InstanceId ) {

		//矢印が存在しないなら終了
		if( null == m_Arrows ) {
			return ( null );
		}

		//指定されたインスタンスIDの矢印を探す
		int arrowIndex = -1;
		// The last arrow with a matching ID wins; an unknown ID returns null.
		m_Arrows.Do((arrow,index)=>{//生成されている矢印を探索
			if( i_InstanceId == arrow.GetInstanceID() ) {
				arrowIndex = index;
			}
		});
		
		//指定されていた矢印が見つかった場合は返す
		if( arrowIndex != -1 ) {
			return ( m_Arrows[arrowIndex] );
		}
		return ( null );
	}
	
	//指定されたインスタンスIDの矢印を消す
	public static void HideArrow( int i_InstanceId ) {

		//矢印が存在しないなら終了
		if( null == m_Arrows ) {
			return;
		}

		//指定されたインスタンスIDの矢印を探す
		int arrowIndex = -1;
		m_Arrows.Do((arrow,index)=>{//生成されている矢印を探索
			if( i_InstanceId == arrow.GetInstanceID() ) {
				arrowIndex = index;
			}
		});
		
		//指定されていた矢印が見つかった場合は削除
		if( arrowIndex != -1 ) {
			GameObject arrow = m_Arrows[arrowIndex];
			// Removed from the list before the object is destroyed; an unknown ID changes nothing.
			m_Arrows.RemoveAt(arrowIndex);
			
			//破棄
			if( arrow != null ) {
				GameObject.Destroy( arrow );
				arrow = null;
			}
		}
	}
	
	//生成された矢印をすべて破棄する
	public static void HideArrowAll() {
		
		//矢印が存在しないなら終了
		if( null == m_Arrows ) {
			return;
		}
		
		//生成されている矢印を1サイクルずつ消去
		m_Arrows.Do((arrow)=>{
			if( arrow != null ) {
				GameObject.Destroy( arrow );
				arrow = null;
			}
		});
		m_Arrows.Clear();
		m_Arrows = null;
	}
			
	//外部公開用　バルーン表示
	public static void OpenBallon( string i_SerifId, System.Action i_EndCallBack=null ) {
		_openBallon( i_SerifId, i_EndCallBack );
	}
	
	//バルーン表示
	private static void _openBallon( string i_SerifId, System.Action i_EndCallBack=null ) {
		//バルーンオブジェクト生成
		Vector3 BallonPos = _getBallonPos( i_SerifId );
		// Creates the balloon on first use; otherwise it only moves the existing one to the
		// position for this line ID.
		if( null == m_AdvBalloon ) {
			_createAdvBalloon( BallonPos );
		}else {
			m_AdvBalloon.transform.localPosition = new Vector3( BallonPos.x, BallonPos.y, BallonPos.z );
		}
		//バルーン開始
		mst_bBusy = true;
		m_AdvBalloon.GetComponent<MLAdvTutorialManager>().SendLines( i_SerifId, ()=>{
			mst_bBusy = false;
			if( i_EndCallBack != null ) {
				i_EndCallBack();		
			}			
		});
	}

	//バルーンオブジェクトを作成する
	private static void _createAdvBalloon( Vector3 i_Pos ) {
		//以下、短縮無理
		m_AdvBalloon = GameObject.Instantiate( m_AdvBalloonPref ) as GameObject;
		UIStaticRoot.AddChildStaticUIRoot( m_AdvBalloon );
		m_AdvBalloon.layer = 9;
		m_AdvBalloon.transform.localPosition = new Vector3( i_Pos.x, i_Pos.y, i_Pos.z );
		m_AdvBalloon.GetComponent<MLAdvTutorialManager>().Initialize();
	}
	
	//バルーンの表示座標を返す
	private static Vector3 _getBallonPos( string i_SerifId ) {
		//バルーンの出現Y座標生成
		Vector3 BallonPos = Vector3.zero;
		// Only y is looked up; x and z stay 0, and an ID without an entry yields the origin.
		if( MLTutorialSerifEnum.YPosDict.ContainsKey( i_SerifId ) ) {
			BallonPos.y		= MLTutorialSerifEnum.YPosDict[i_SerifId];
		}
		return ( BallonPos );
	}

	//バルーンを削除する
	public static void RemoveBallon() {
		//存在していないならreturn
		if( null == m_AdvBalloon ) {
			return;
		}
		GameObject.Destroy( m_AdvBalloon );
		m_AdvBalloon = null;
	}

	//------------------------------------------------------------------------

	//指定したグループIDのラインを周期的に送るLoopを始める
	public static void SendSerifOfGroupe( MLTutorialSerifEnum.Groupe i_Groupe, System.Action i_CallBack=null, MLAdvManager i_AdvManager=null ) {
		// Uses the group's dictionary values as line IDs, in the dictionary's enumeration order,
		// and runs the loop as a coroutine on the static UI root's UIRoot.
		Dictionary<int, string> Serial = MLTutorialSerifEnum.GropeList[(int)i_Groupe];
		List<string> IdList = Serial.Select( elem => elem.Value ).ToList();
		UIStaticRoot.instance.GetComponent<UIRoot>().StartCoroutine( _sendLinesLoop( i_AdvManager, i_CallBack, IdList ) );	
	}

	//指定されたIDのラインを周期的に送るLoopを始める
	public static void SendSerifOfSerialNumber( MLTutorialSerifEnum.Serial i_Serial, System.Action i_CallBack=null, MLAdvManager i_AdvManager=null, int i_ContinueCount=0 ) {
		List<string> IdList = _createIdListFromSerial( i_Serial, i_ContinueCount );
		UIStaticRoot.instance.GetComponent<UIRoot>().StartCoroutine( _sendLinesLoop( i_AdvManager, i_CallBack, IdList ) );
	}

	//指定されたIDのラインを周期的に送るLoopを始める(Yポジはここで設定してUpBalloonであったやつと同じ感じです)
	public static void SendSerifOfSerialNumber( MLTutorialSerifEnum.Serial i_Serial, System.Action i_CallBack=null, float i_Y=0.0f, int i_ContinueCount=0 ) {
		List<string> IdList = _createIdListFromSerial( i_Serial, i_ContinueCount );
		UIStaticRoot.instance.GetComponent<UIRoot>().StartCoroutine( _sendLinesLoop( null, i_CallBack, IdList ) );
	}
	private static List<string> _createIdListFromSerial( MLTutorialSerifEnum.Serial i_Serial, int i_ContinueCount ) {
		List<string> IdList = new List<string>();
		// Line IDs are enum names: the given serial first, then the names of the next
		// i_ContinueCount underlying values; serial value 10 with count 2 gives the names for 10,
		// 11 and 12.
		IdList.Add( i_Serial.ToString() );
		for( int i = 0; i < i_ContinueCount; i++ ) {
			int num = (int)i_Serial + i + 1;
			MLTutorialSerifEnum.Serial s = (MLTutorialSerifEnum.Serial)Enum.Parse(typeof(MLTutorialSerifEnum.Serial),num.ToString());
			IdList.Add( s.ToString() );
		}	
		return ( IdList );
	}

	/// <summary>
	/// Plays the IDs one at a time. Each send sets bSend, and the loop yields frame by frame until
	/// the line's callback advances index and requests a TUTORIAL_MESSAGE_DELAY pause. After the
	/// last ID, mst_bBusy is cleared and i_CallBack runs; an empty list ends on the first pass with
	/// no delay.
	/// </summary>
	private static IEnumerator _sendLinesLoop( MLAdvManager i_AdvManager, System.Action i_CallBack, List<string> i_IdList ) {
		mst_bBusy = true;
		bool bWait			= true;
		bool bDelay			= false;
		bool bSend			= false;
		int index			= 0;

		while( bWait ) {
			if( bSend != false ) {
				yield return null;
			}else {
				if( bDelay == true ) {
					yield return new WaitForSeconds( TUTORIAL_MESSAGE_DELAY );
					bDelay = false;
				}
				if( index >= i_IdList.Count ) {//すべてのセリフが表示を終えたらループ終了
					bWait = false;
					yield return null;
				}else {//回しいく
					//メスアドバンスの場合
					if( null != i_AdvManager ) {
						// A character ID is passed only when the master line's relate_id equals
						// OperatorId; otherwise an empty ID is sent.
						string charaId = string.Empty; //キャラのIDはオペレータもタイピングスキルも同じIDが割り当てられちゃうから
						if( OperatorId == Global.param.master.GetMstSerifList(i_IdList[index],true).relate_id ) {
							charaId = Global.param.master.GetMstSerifList(i_IdList[index],true).relate_id;
						}
						i_AdvManager.SendLines( i_IdList[index], charaId, ()=>{
							index++;
							bSend	= false;//送信が完了するまでfalse;
							bDelay	= true;	//送信後delayを設定
						}, true, false, true, false );
					}else {
						// Without an MLAdvManager, the shared balloon shows the line.
						_openBallon( i_IdList[index], ()=>{
							index++;
							bSend	= false;//送信が完了するまでfalse;
							bDelay	= true;	//送信後delayを設定
						});
					}
					bSend = true;
					yield return null;	
				}
			}
		}
		mst_bBusy = false;
		if( i_CallBack != null ) {
			i_CallBack();
		}
	}

	//クエストIDがチュートリアルクエストのIDかどうかを返す
	public static bool IsTutorialQuest( string quest_id ) {
		// Only these three quest IDs count as tutorial quests.
		string[] tutoID = { "qid_00000", "qid_00001", "qid_00002" };
		return ( tutoID.Contains(quest_id) );
	}
	
}
