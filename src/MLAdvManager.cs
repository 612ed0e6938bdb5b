/*
 * Drives one on-screen character and a talk window. The CreateChara overloads load either a
 * texture silhouette or a movie-clip character, then show that one and hide the other by alpha.
 * The SendLines overloads build an AdvLinesData and hand it to the window controller, with
 * _onLinesFinish as the finish callback. When master data is not initialized, both paths fall back
 * to a local character or a fixed text. StartOparatorExAction routes character touches to
 * _operatorTouch and starts two timers ticked in Update: a 30-second one that sends a line, and a
 * 180-second idle one that only sets a flag choosing which line.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using pumpkin.tag;
using pumpkin.events;
using pumpkin.display;

public class MLAdvManager : MonoBehaviour
{
	[SerializeField]
	public AssetBundleLoad m_AssetBundleLoad = AssetBundleLoad.Server;
	[SerializeField]
	public UICharaMovieClipBehaviour m_CharaMc;
	[SerializeField]
	public AssetBundleUITexture m_CharaTex;
	[SerializeField]
	public AdvWindowController m_AdvWindowController;
	
	//アドベロップメント演出のセリフ.
	AdvLinesParser m_AdvLinesParser;
	List<AdvLinesParser> m_AdvLinesParserList;
	LinesSelecter m_LinesSelecter;
	SimpleStateMachine m_StateMachine = new SimpleStateMachine();
	
	/// <summary>
	/// Overwritten by every CreateChara call that gets past the local check.
	/// </summary>
	CharaKind m_CharaKind = CharaKind.SubCharacter;
	/// <summary>
	/// Run once by _onLinesFinish and then cleared, so it belongs to the current line only.
	/// </summary>
	Action m_SendLineEndCB;
	
	/// <summary>
	/// The touch count climbs to this value and stays there, so the fourth and every later touch
	/// look up the line whose no is 4.
	/// </summary>
	readonly int OPERATOR_TOUCH_MAX = 4;
	/// <summary>
	/// Milliseconds, as MLTimer expects: 30000 becomes 30.0 seconds in MLTimer.Update.
	/// </summary>
	readonly int REGULARLY_INTERVAL = 30000;
	/// <summary>
	/// 180000 ms is 180 seconds of no touch before the idle flag is set.
	/// </summary>
	readonly int LEAVE_INTERVAL = 180000;

	readonly string CHARA_SWF_PATH = "99_resouse";
	readonly string BARNPC_PNG_PATH = "Data/NGUI/resouse/barNPC/";
	
	readonly string TEST_NPC_FILE = "npc01";

	/// <summary>
	/// _getSwfPath joins this folder, the file name with ".swf" and, after COLON, the name again.
	/// </summary>
	readonly string SWF_FILDER = "Data/Swf/99_resouse/";
	readonly string SWF_EXT = ".swf";
	
	readonly string COLON = ":";
	
	AdvLinesData m_AdvLinesData;
	
	MLTimer m_RegularlyTimer;
	MLTimer m_LeaveTimer;
	/// <summary>
	/// True between StartOparatorExAction and EndOperatorExAction; gates the idle reset on touch
	/// and the timer restarts in _onLinesFinish.
	/// </summary>
	bool m_bTimerActive;
	/// <summary>
	/// Set by the idle timer; makes the next regular tick send MYPAGE_OP_LEAVE instead of
	/// MYPAGE_TOP, and is cleared by a touch or by a finished line.
	/// </summary>
	bool m_bCutInMessage;
	bool m_bExOperatorAction;
	/// <summary>
	/// Remembers that operator actions were on before a click-to-end line stopped them, so
	/// _onLinesFinish can start them again.
	/// </summary>
	bool m_bResumeExAction;
	/// <summary>
	/// Armed two frames after a click-to-end send; whichever comes first, a touch in Update or
	/// _onLinesFinish, clears it and does the cleanup, so the cleanup runs once.
	/// </summary>
	bool m_bClickEnd;
	/// <summary>
	/// Kept so the VoiceWait indicator is hidden only when it was shown.
	/// </summary>
	bool m_bLoading;
	int m_TouchCount;
	/// <summary>
	/// Only replaced by ids containing "oprid_", so other ids keep the last operator.
	/// </summary>
	string m_OperatorId = string.Empty;

	void _wait(bool i_bFirst) //待機
	{
	}

	void Start()	//	以降処理  =============
	{
		m_StateMachine.Goto(_wait);
	}
	
	void Update()	//　毎フレーム
	{
		// Timers get Time.deltaTime in seconds; MLTimer converts its millisecond interval to
		// match.
		m_StateMachine.Update();
		
		if(null != m_LeaveTimer)
		{
			m_LeaveTimer.Update(Time.deltaTime);
		}
		
		if(null != m_RegularlyTimer)
		{
			m_RegularlyTimer.Update(Time.deltaTime);
		}
		
		//　タッチ or クリック検出
		if(0 < Input.touchCount || Input.GetMouseButton(0))
		{
			if(m_bTimerActive)
			{
				_initLeaveTimer();	//　放置映像発動のタイマーを初期化
				m_bCutInMessage = false;

			}
			
			// Clearing the flag first keeps _onLinesFinish from repeating this cleanup when the
			// forced end finishes the line.
			if(m_bClickEnd)
			{
				m_bClickEnd = false;
				
				if(m_bLoading)
				{
					MLLoading.HideForNested(MLLoading.Type.VoiceWait, false);
				}
				
				if( null != m_AdvWindowController )
				{
					m_AdvWindowController.ClickForceEnd();
				}
				
				// The blocker ends two frames later here, but one frame later on the
				// _onLinesFinish path.
				MLDelayFunc.RunAfterFrame(() => {
					
						InteractionBlocker.EndForNestedIfEnable(InteractionBlocker.Type.Default);
						
					}, 2);
			}
		}
	}
	
	public void Initialize()
	{
		m_StateMachine.Goto(_wait);
		
		var charEventListner = new NGUIEventDelegate(this, "_onVoiceClick");
		m_AdvWindowController.Initialize(this);
		
		// Touch lines start again from the first one after each Initialize.
		m_TouchCount = 0;
	}

	/// <summary>
	/// 各キャラの表情を直接指定
	/// </summary>
	public void DirectChangeFace(string i_AnimFace)
	{
		if( null == m_CharaMc )	{ return; }
		
		// Unknown face names do nothing.
		switch(i_AnimFace)
		{
		case "normal":
			_setCharaFace(UICharaMovieClipBehaviour.ANIM_FACE.Normal);
			break;
		case "happy":
			_setCharaFace(UICharaMovieClipBehaviour.ANIM_FACE.Happy);
			break;
		case "shy":
			_setCharaFace(UICharaMovieClipBehaviour.ANIM_FACE.Shy);
			break;
		case "anger":
			_setCharaFace(UICharaMovieClipBehaviour.ANIM_FACE.Anger);
			break;
		case "sorrow":
			_setCharaFace(UICharaMovieClipBehaviour.ANIM_FACE.Sorrow);
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// オペレーターの汎用タッチアクション
	/// </summary>
	public void StartOparatorExAction()
	{
		if( null != m_CharaMc )
		{
			// Touches on the character now reach _operatorTouch, which still checks
			// m_bExOperatorAction.
			m_CharaMc.CharaTouchAction = _operatorTouch;
		}
		
		m_bExOperatorAction = true;
		_timerStart();
	}
	
	public void EndOperatorExAction()
	{
		if( null != m_CharaMc )
		{
			m_CharaMc.CharaTouchAction = null;
		}
		
		m_bExOperatorAction = false;
		// Clearing the resume flag here is why _sendLines saves it before this call and restores
		// it after.
		m_bResumeExAction = false;
		_timerStop();
	}
	
	void _timerStart()
	{
		m_bTimerActive = true;
		// Both timers are rebuilt, so their counts restart from zero.
		_initTimer();
	}
	
	void _timerStop()
	{
		m_bTimerActive = false;
		// The timer objects are stopped and detached but kept, so Update still ticks them
		// harmlessly.
		_stopTimer();
	}

	/// <summary>
	/// アドベロップメント演出 - CreateChara
	/// 各シーンから呼ばれるキャラ生成関数
	/// </summary>
	/// <param name="i_FileName">File name.</param>
	/// <param name="i_CharaKind">Chara kind.</param>
	public void CreateChara(string i_FileName, CharaKind i_CharaKind = CharaKind.SubCharacter, Action i_EndCallBack = null)
	{
		// When the fallback runs, the callback goes to the fallback load and the requested file is
		// not loaded.
		if( _islocalCheckCreateChara(i_EndCallBack) )
		{
			return;
		}
		
		m_CharaKind = i_CharaKind;
		
		// Only Silhouette uses the texture; Operator and SubCharacter use the movie clip.
		if( m_CharaKind == CharaKind.Silhouette )
		{
			_createSilhouetteCharacter(i_FileName, i_EndCallBack);
			_silhouetteVisibleSet(true);
			_movieClipCharaVisibleSet(false);
		}
		else
		{
			_creataeMovieClipCharacter(i_FileName, i_CharaKind, i_EndCallBack);
			_silhouetteVisibleSet(false);
			_movieClipCharaVisibleSet(true);
		}
	}

	public void CreateChara(string i_Name, string i_FileName, CharaKind i_CharaKind = CharaKind.SubCharacter, Action i_EndCallBack = null)
	{
		if( _islocalCheckCreateChara(i_EndCallBack) )
		{
			return;
		}
		
		m_CharaKind = i_CharaKind;
		
		if( m_CharaKind == CharaKind.Silhouette )
		{
			_createSilhouetteCharacter(i_FileName, i_EndCallBack);
			_silhouetteVisibleSet(true);
			_movieClipCharaVisibleSet(false);
		}
		else
		{
			_creataeMovieClipCharacter(i_FileName, i_CharaKind, i_EndCallBack);
			_silhouetteVisibleSet(false);
			_movieClipCharaVisibleSet(true);
		}

		m_AdvWindowController.SetName(i_Name);
	}

	public void CreateChara(MLConstantEnum.SERIF i_Serif, string i_CharacterId = "", Action i_EndCallBack = null)
	{
		if( _islocalCheckCreateChara(i_EndCallBack) )
		{
			return;
		}
		
		_setOperatoerId(i_CharacterId);
		
		// The list comes from the timing id; with an empty character id the first entry is used,
		// otherwise the first whose relate_id matches.
		var serifList = Global.param.master.GetMstSerifListByTimingId(i_Serif.ToString());
		NR_parts_mst_serif serif = (null != serifList) ? _selectSerifByCharacter(serifList, i_CharacterId) : null;
		
		if(null != serifList)
		{
			// Goes through the file-name overload, which runs the master-data check again before
			// loading.
			CreateChara(LinesSelecter.GetFileName(serif), LinesSelecter.GetCharaKind(serif), i_EndCallBack);
		}
	}
	
	public void CreateChara(string i_SerifId, string i_CharacterId = "", Action i_EndCallBack = null)
	{
		if( _islocalCheckCreateChara(i_EndCallBack) )
		{
			return;
		}
		
		_setOperatoerId(i_CharacterId);
		
		NR_parts_mst_serif serifData = Global.param.master.GetMstSerifList(i_SerifId);
		if(null != serifData)
		{
			CreateChara(LinesSelecter.GetFileName(serifData), LinesSelecter.GetCharaKind(serifData), i_EndCallBack);
		}
	}
	
	/// <summary>
	/// 各シーンから呼ぶCreateChara用ローカルセグメント
	/// </summary>
	/// <returns><c>true</c>, if check create chara was _islocaled, <c>false</c> otherwise.</returns>
	bool _islocalCheckCreateChara(Action i_EndCB)
	{
		//　マスターデータがない場合
		if( !Boot.mst_bParamInitialize )
		{
			_creataeMovieClipCharacter("s_mc_char_008", CharaKind.Operator, i_EndCB);
			_silhouetteVisibleSet(false);
			_movieClipCharaVisibleSet(true);
			return true;	// ローカルで完結させたのでreturn
		}
		return false;
	}
	
	/// <summary>
	/// キャラの名前を変更（各シーン用ラッパー）
	/// </summary>
	public void SetCharaName(string i_CharaName)
	{
		if( null != m_AdvWindowController )
		{
			m_AdvWindowController.SetName(i_CharaName);
		}
	}


	/// <summary>
	/// アドベロップメント演出 - SendLines
	/// 各シーンから呼ばれるセリフ関数
	/// </summary>
	/// <param name="i_Serif">I serif.</param>
	/// <param name="i_CharacterId">I character identifier.</param>
	public string SendLines(MLConstantEnum.SERIF i_Serif, string i_CharacterId = "", Action i_EndCallBack = null, bool i_bPlayVoice = true, bool i_bForceEnd = false, bool i_bClickEnd = false, bool i_bLoading = true)
	{
		// Without master data a fixed text is shown, no callback is stored, and null is returned.
		if( _islocalCheckTalk() )
		{
			return null;
		}
		
		m_AdvLinesData = new AdvLinesData(i_Serif, i_CharacterId);
		return _sendLines(m_AdvLinesData, i_CharacterId, i_EndCallBack, i_bPlayVoice, i_bForceEnd, i_bClickEnd, i_bLoading);
	}
	
	public string SendLines(string i_SerifId, string i_CharacterId = "", Action i_EndCallBack = null, bool i_bPlayVoice = true, bool i_bForceEnd = false, bool i_bClickEnd = false, bool i_bLoading = true)
	{
		if( _islocalCheckTalk() )
		{
			return null;
		}
		
		m_AdvLinesData = new AdvLinesData(i_SerifId);
		return _sendLines(m_AdvLinesData, i_CharacterId, i_EndCallBack, i_bPlayVoice, i_bForceEnd, i_bClickEnd, i_bLoading);
	}
	
	public string SendLines(NR_parts_mst_talk i_mst_talk, NR_parts_mst_guest i_mst_guest, Action i_EndCallBack = null)
	{
		// Stored before the local check, and only when given, so a null argument keeps an earlier
		// callback.
		if( null != i_EndCallBack )
		{
			m_SendLineEndCB = i_EndCallBack;
		}
		
		if( _islocalCheckTalk() )
		{
			return null;
		}
		
		m_AdvLinesData = new AdvLinesData(i_mst_talk, i_mst_guest);
		// Voice and force-end are both off for talk-and-guest lines.
		m_AdvWindowController.SetTalk(m_AdvLinesData, _onLinesFinish, false, false);
		if( null != m_AdvLinesData.LinesSelecter.MstSerif )
		{
			return m_AdvLinesData.LinesSelecter.MstSerif.serif_id;
		}
		return null;
	}
	
	/// <summary>
	/// 各シーンから呼ばれるSendLines用本体
	/// </summary>
	/// <returns>The lines.</returns>
	/// <param name="i_LinesData">I lines data.</param>
	/// <param name="i_CharacterId">I character identifier.</param>
	string _sendLines(AdvLinesData i_LinesData, string i_CharacterId = "", Action i_EndCallBack = null, bool i_bPlayVoice = true, bool i_bForceEnd = false, bool i_bClickEnd = false, bool i_bLoading = true)
	{
		// Replaces any earlier callback, even with null.
		m_SendLineEndCB = i_EndCallBack;
		_setOperatoerId(i_CharacterId);
		m_bLoading = i_bLoading;
		
		_sendTalkByLinesData(i_bPlayVoice, i_bForceEnd);
		
		// Click-to-end mode shows the wait indicator, blocks input and stops the operator timers
		// until a touch or the end of the line; _onLinesFinish starts them again.
		if(i_bClickEnd)
		{
			// Until the flag is set two frames later, touches in Update cannot force the line to
			// end.
			MLDelayFunc.RunAfterFrame(() => {
				
				m_bClickEnd = true;
				
			}, 2);

			if(m_bLoading)
			{
				MLLoading.ShowForNested(MLLoading.Type.VoiceWait, false);
			}
			InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
			
			// Saved before EndOperatorExAction, which clears m_bResumeExAction, so a second
			// click-to-end send still resumes actions that the first one stopped.
			bool bResume = m_bExOperatorAction || m_bResumeExAction;
			EndOperatorExAction();
			m_bResumeExAction = bResume;
		}
		
		// A missing MstSerif gives null, as in the talk overload.
		if( null != i_LinesData.LinesSelecter.MstSerif )
		{
			return i_LinesData.LinesSelecter.MstSerif.serif_id;
		}
		return null;
	}
	
	/// <summary>
	/// 各シーンから呼ぶSendLines用ローカルセグメント
	/// </summary>
	/// <returns><c>true</c>, if check talk was _islocaled, <c>false</c> otherwise.</returns>
	bool _islocalCheckTalk()
	{
		//　マスターデータがない場合
		if( !Boot.mst_bParamInitialize )
		{
			_setText("オペ子", "マスターデータがありませんでした。");
			return true;	// ローカルで完結させたのでreturn
		}
		return false;
	}
	
	/// <summary>
	/// SendLines処理本体
	/// </summary>
	/// <param name="i_bPlayVoice">If set to <c>true</c> i_b play voice.</param>
	/// <param name="i_bForceEnd">If set to <c>true</c> i_b force end.</param>
	void _sendTalkByLinesData(bool i_bPlayVoice = true, bool i_bForceEnd = false)
	{		
		m_AdvWindowController.SetTalk(m_AdvLinesData, _onLinesFinish, i_bPlayVoice, i_bForceEnd);
	}
	
	
	/// <summary>
	/// シルエットキャラ生成
	/// </summary>
	/// <param name="i_FileName">I file name.</param>
	void _createSilhouetteCharacter(string i_FileName, Action i_EndCallBack = null)
	{
		if(null == m_CharaTex)
		{
			return;
		}
		
		m_CharaTex.LoadAssetBundle(BARNPC_PNG_PATH, i_FileName);
		// The callback waits for the texture to be set, not for the load call to return.
		StartCoroutine(_waitIsSet(i_EndCallBack));
	}
	
	/// <summary>
	/// テクスチャ設定完了待ち
	/// </summary>
	IEnumerator _waitIsSet(Action i_EndCallBack = null)
	{
		// Polls once per frame; if m_IsSet never becomes true the callback never runs.
		while(!m_CharaTex.m_IsSet)
		{
			yield return null;	//　フレーム経過
		}
		
		if(null != i_EndCallBack)
		{
			i_EndCallBack();
		}
	}

	/// <summary>
	/// スウィフキャラ生成
	/// </summary>
	/// <param name="i_FileName">File name.</param>
	void _creataeMovieClipCharacter(string i_FileName, CharaKind i_CharaKind, Action i_EndCallBack = null)
	{
		if(null == m_CharaMc)
		{
			return;
		}
		
		// When the clip already holds this key, the callback runs at once, with no reload and no
		// LoadEndInit, so a new kind is not applied.
		if(i_FileName == m_CharaMc.Key)
		{
			if(null != i_EndCallBack)
			{
				i_EndCallBack();
			}
			
			return;
		}
		
		// サーバーにあるかローカルにあるかフラグ..デバッグに使用する
		if( AssetBundleLoad.Server == m_AssetBundleLoad )
		{
			m_CharaMc.LoadFromAssetBundleWithKey(
				i_FileName,
				CHARA_SWF_PATH,
				_getSwfSymbolName(i_FileName),
				()=>{
					m_CharaMc.Play();
					m_CharaMc.LoadEndInit(i_CharaKind);
					if( null != i_EndCallBack )
					{
						i_EndCallBack();
					}
				}
			);
		}
		else
		{
			m_CharaMc.LoadFromResourcesWithKey(
				i_FileName,
				_getSwfPath(i_FileName),
				()=>{
					m_CharaMc.Play();
					m_CharaMc.LoadEndInit(i_CharaKind);
					if( null != i_EndCallBack )
					{
						i_EndCallBack();
					}
				}
			);
		}
	}
	
	/// <summary>
	/// adv用のテキストボックスに値を指定
	/// </summary>
	/// <param name="i_Name">I name.</param>
	/// <param name="i_Message">I message.</param>
	void _setText(string i_Name, string i_Message)
	{
		m_AdvWindowController.SetTalk(i_Name, i_Message, null, null);
	}
	
	void _setText(string i_Name, string[] i_Message)
	{
		m_AdvWindowController.SetTalk(i_Name, i_Message, null, null);
	}
	
	/// <summary>
	/// キャラアニメ指示
	/// </summary>
	void _setCharaFace(UICharaMovieClipBehaviour.ANIM_FACE i_FaceKind)
	{
		// No null check here; DirectChangeFace checks m_CharaMc before calling.
		m_CharaMc.GotoAndPlayFaceLabel(i_FaceKind);
	}
	
	/// <summary>
	/// シルエットキャラの表示非表示
	/// </summary>
	/// <param name="i_bVisible">If set to <c>true</c> i_b visible.</param>
	void _silhouetteVisibleSet(bool i_bVisible)
	{
		if(null == m_CharaTex)
		{
			return;
		}
		
		if(i_bVisible)
		{
			m_CharaTex.m_UITexture.alpha = 1.0f;
		}
		else
		{
			m_CharaTex.m_UITexture.alpha = 0.0f;
		}
	}
	
	/// <summary>
	/// スウィフキャラの表示非表示
	/// </summary>
	/// <param name="i_bVisible">If set to <c>true</c> i_b visible.</param>
	void _movieClipCharaVisibleSet(bool i_bVisible)
	{
		if(null == m_CharaMc)
		{
			return;
		}
		
		if(i_bVisible)
		{
			m_CharaMc.alpha = 1.0f;
		}
		else
		{
			m_CharaMc.alpha = 0.0f;
		}
	}
	
	/// <summary>
	/// ボイス再生終了コールバック
	/// </summary>
	void _onVoiceClick()
	{
		
	}
	
	
	string _getSwfPath(string i_FileName)
	{
		// "abc" gives "Data/Swf/99_resouse/abc.swf:abc"; "abc.swf" gives
		// "Data/Swf/99_resouse/abc.swf:abc.swf".
		if(0 <= i_FileName.IndexOf(".swf"))
		{
			return SWF_FILDER + i_FileName + COLON + i_FileName;
		}
		return SWF_FILDER + i_FileName + SWF_EXT + COLON + i_FileName;
	}
	
	string _getSwfSymbolName(string i_FileName)
	{
		return i_FileName.Replace(".swf", string.Empty);
	}
	
	void _initTimer()
	{
		_initLeaveTimer(); // 無操作映像発動タイマーをはじめる
		_initReagularyTimer(); // セリフ発動のタイマーをはじめる
	}
	
	void _initReagularyTimer()
	{
		//　以前のタイマーを削除
		if(null != m_RegularlyTimer)
		{
			// The old instance is stopped and its action detached so it cannot fire after being
			// replaced.
			m_RegularlyTimer.Stop();
			m_RegularlyTimer.Destroy();
		}
		
		//　セリフ発動のタイマー生成
		m_RegularlyTimer = new MLTimer();
		m_RegularlyTimer.TimerAction = _RegularlyTimerHandler;
		m_RegularlyTimer.Interval = REGULARLY_INTERVAL;
		// One-shot: _onLinesFinish restarts it after each finished line, giving a line about every
		// 30 seconds while actions are on.
		m_RegularlyTimer.AutoReset = false;
		m_RegularlyTimer.Start();
	}
	
	void _initLeaveTimer()
	{
		//　以前の無操作映像タイマーを削除
		if(null != m_LeaveTimer)
		{
			m_LeaveTimer.Stop();
			m_LeaveTimer.Destroy();
		}

		//　タッチ放置(無操作)映像発動のタイマー生成
		m_LeaveTimer = new MLTimer();
		m_LeaveTimer.TimerAction = _LeaveTimerHandler;
		m_LeaveTimer.Interval = LEAVE_INTERVAL;
		m_LeaveTimer.AutoReset = false;
		m_LeaveTimer.Start();
	}
	
	void _stopTimer()
	{
		if(null != m_LeaveTimer)
		{
			m_LeaveTimer.Stop();
			m_LeaveTimer.Destroy();
		}
		
		if(null != m_RegularlyTimer)
		{
			m_RegularlyTimer.Stop();
			m_RegularlyTimer.Destroy();
		}
	}
	
	void _RegularlyTimerHandler(object sender)
	{
		// A line still being written skips this tick; the one-shot timer is not restarted here,
		// only by _onLinesFinish or StartOparatorExAction.
		if(m_AdvWindowController.MoveWritter)
		{
			return;
		}
		
		//　無操作演出(180秒)のフラグが立っていたら
		if(m_bCutInMessage)
		{
			// Sent without click-to-end, so no input blocking; its finish goes through
			// _onLinesFinish, which re-arms this timer.
			SendLines(MLConstantEnum.SERIF.MYPAGE_OP_LEAVE, m_OperatorId, null, true, false, false, true);
		}
		else
		{
			SendLines(MLConstantEnum.SERIF.MYPAGE_TOP, m_OperatorId, null, true, false, false, true);
		}
	}

	void _LeaveTimerHandler(object sender)
	{
		// Only a flag; the next regular tick picks the idle line.
		m_bCutInMessage = true;
	}
	
	void _onLinesFinish()
	{
		// Before the callback, so a callback that ends the operator actions keeps them ended.
		if(m_bResumeExAction)
		{
			StartOparatorExAction();
			m_bResumeExAction = false;
		}

		if(null != m_SendLineEndCB)
		{
			Action endCB = m_SendLineEndCB;
			// Cleared before the call so the same line end runs the callback only once.
			m_SendLineEndCB = null;
			endCB();
		}

		if(m_bTimerActive)
		{
			_initReagularyTimer(); // セリフ再生のタイマーを動かす
			
			// The idle timer is restarted only after it has fired; otherwise it keeps its count.
			if(m_bCutInMessage)
			{
				_initLeaveTimer(); // 無操作映像発動のタイマーを動かす
				m_bCutInMessage = false;
			}
		}

		if(m_bClickEnd)
		{
			m_bClickEnd = false;
			
			if(m_bLoading)
			{
				MLLoading.HideForNested(MLLoading.Type.VoiceWait, false);
			}
			
			MLDelayFunc.RunAfterFrame(() => {
				
				InteractionBlocker.EndForNestedIfEnable(InteractionBlocker.Type.Default);
				
			}, 1);
		}
	}
	
	void _operatorTouch()
	{
		if(!m_bExOperatorAction)
		{
			return;
		}
		
		if(m_AdvWindowController.MoveWritter)
		{
			return;
		}
		
		// Touches 1 to 4 select no 1 to 4; the fifth and later stay at 4.
		if(OPERATOR_TOUCH_MAX <= m_TouchCount)
		{
			m_TouchCount = OPERATOR_TOUCH_MAX;
		}
		else
		{
			++m_TouchCount;
		}
		
		string enum_serif = MLConstantEnum.SERIF.MYPAGE_OP_TOUCH.ToString();
		List<NR_parts_mst_serif> serifList = Global.param.master.GetMstSerifListByTimingId(enum_serif);
		if( null == serifList )
		{
			return;
		}
		
		NR_parts_mst_serif use = null;
		
		// Every entry is checked, so with duplicate matches the last one wins.
		serifList.Do((NR_parts_mst_serif s) =>{

			if(m_OperatorId == s.relate_id && m_TouchCount == s.no)
			{
				use = s;
			}
		});
		
		if(null == use)
		{
			return;
		}
		
		m_AdvLinesData = new AdvLinesData(use.serif_id);
		// Sent with voice on and without click-to-end; the end callback is left as it is.
		_sendTalkByLinesData();
	}
	
	void _setOperatoerId(string i_CharaId)
	{
		if(0 <= i_CharaId.IndexOf("oprid_"))
		{
			m_OperatorId = i_CharaId;
		}
	}
	
	NR_parts_mst_serif _selectSerifByCharacter(List<NR_parts_mst_serif> i_SerifList, string i_CharaID)
	{
		// Value comparison on strings: the empty id takes the first entry, or null for an empty
		// list.
		if( string.Empty == i_CharaID )
		{
			if( 0 < i_SerifList.Count )
			{
				return i_SerifList[0];
			}
			
			return null;
		}
		
		List<NR_parts_mst_serif> serifList = i_SerifList.Where( (NR_parts_mst_serif serif) => {
			if( serif.relate_id == i_CharaID )
			{
				return true;
			}
			return false;
		}).ToList();
		
		if( 0 < serifList.Count )
		{
			return serifList[0];
		}
		
		return null;
	}
	
	public enum AssetBundleLoad
	{
		Server,
		Local,
	}
	
	public enum CharaKind
	{
		Operator,
		SubCharacter,
		Silhouette
	}
}
