/*
 * Runs the battle screen's on-screen controls. Init loads the battle SWF, and Create builds the
 * command wheel, message bar, status panel, ride and weapon controls, and the skip and menu
 * buttons on top of it, leaving commands disabled until a character becomes active. Most public
 * methods forward a character id to the status controller. m_character_param_list, filled by
 * AddCharacter, is what the active-character lookup, the result screen and the continue cost read.
 * Update counts down a post-help input lock, keeps the command's auto flag in line with m_auto and
 * drives tutorial arrows from TQ_MainControl flags, and Term releases the SWF, status panel and
 * weapon object.
 */
using System;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

/* ブトルUI
 * 
 * SWF -> battle2_ui.swf
 * 
 */

public class Battle2UI : MonoBehaviour
{
	public UIBattleNGUIRoot m_ng_root;
	private MovieClip m_root_mc;
	public ButtonUIWrap m_btn_menu;
	public BattleUICommand m_command;
	private BattleUIMessage m_message;
	private BattleUIStatusCtrl m_status_ctrl;
	public BattleUIRide m_ride;
	/// <summary>
	/// Static, so the skip button is shared by every instance; each Create call replaces it, and
	/// EnableSkip and VisibleSkip act on whichever was built last.
	/// </summary>
	public static ButtonUIWrap m_btn_skip;
	public BattleUIWeapon m_weapon;
	/// <summary>
	/// The auto setting this screen wants: Update writes it back into m_command.Auto whenever the
	/// two differ, so a change made only on the command side is reverted next frame unless
	/// AutoCommand is used.
	/// </summary>
	[SerializeField] private bool m_auto;
	[Space (5)]
	public UISprite m_sp_auto_hint;

	/// <summary>
	/// Zero means no character is acting; closeTargetMonsterCallback relies on this to decide
	/// whether commands may be re-enabled.
	/// </summary>
	public long m_active_id { get; private set; }
	public bool m_bReady { get; private set; }
	AssetBundleManager2 m_abm;
	System.Action m_cancel_target_monster;
	System.Action m_open_skip_action;
	System.Action<bool> m_close_skip_action;
	System.Action m_open_menu_action;
	System.Action m_close_menu_action;
	//プレイ中はメニュータッチ無効
	int m_close_wait;
	//WebViewManager
	WebViewManager m_WebViewManager;
	WebUrlData data;

	/// <summary>
	/// Continue cost keyed by how many characters and tanks are out of lives, from 0 to 7; for
	/// example, two such entries give a cost of 200.
	/// </summary>
	Dictionary <int, int> CONTINUE_COST = new Dictionary<int, int>() {
		{ 0, 100 },
		{ 1, 150 },
		{ 2, 200 },
		{ 3, 250 },
		{ 4, 300 },
		{ 5, 350 },
		{ 6, 400 },
		{ 7, 500 }
	};
	/// <summary>
	/// Filled only by AddCharacter, in call order; GetActiveCharacterParam, UpdateParam, Result and
	/// Continue all read from it.
	/// </summary>
	public List <UIBattleCharacterParam> m_character_param_list = new List<UIBattleCharacterParam> ();

	void openMenuCallback ()
	{
		if (null != m_open_menu_action) {
			m_open_menu_action ();
		}
	}
	void closeMenuCallback ()
	{
		if (null != m_close_menu_action) {
			m_close_menu_action ();
		}
	}

	private void Start ()
	{
		m_bReady = false;
		m_sp_auto_hint.enabled = false;
		m_close_wait = 0;
	}

	/// <summary>
	/// Must run before the other public methods: the command, message, status and ride controllers
	/// are only created here, and Update does nothing while m_command is null.
	/// </summary>
	public void Init ()
	{
		m_root_mc = new MovieClip ("Data/Swf/06_battle/s_mc_battle_main.swf", "s_mc_battle_main");
		Create ();
	}

	/*
	 * makeクラス
	 */
	void Create ()
	{
		UniSwf.layer.sub.addChild (m_root_mc);

		UniSwf.FitHeaderMovieClip (m_root_mc.getChildByPath<MovieClip> ("m_bt_skip"));
		UniSwf.FitFooterMovieClip (m_root_mc.getChildByPath<MovieClip> ("m_mc_battle_footer"));
		UniSwf.AdjustmentTextField (m_root_mc);
		
		m_btn_menu = new ButtonUIWrap ();
		m_btn_menu.Init (m_root_mc.getChildByPath<MovieClip> ("m_mc_battle_footer/m_mc_commandWheel/m_bt_pause"), false);
		// Pressing pause does nothing while any modal is open, which keeps a second option modal
		// from stacking on the first.
		m_btn_menu.OnClickEvent (e => {
			if (IsOpenModal ()) {
				return;
			}
			AudioManager.PlaySE ("se_001");
			// The option modal returns 1 for sound and 2 for help; any other value just fires the
			// close-menu hook.
			m_ng_root.m_manager.Open<BattleModalOption> (m_ng_root.m_mo_option).Callback (delegate (int ret) {
				if (ret == 1) {
					//サウンド
					m_ng_root.m_manager.Open<BattleModalSound> (m_ng_root.m_mo_sound).Callback (() => {
						closeMenuCallback ();
					});
				} else if (ret == 2) {
					//ヘルプ
					//ヘルプ画面が重複オープンする現象に対処
					if (m_WebViewManager != null) {
						// A non-null manager means a help view is still open, so a second press is
						// ignored until one of the close paths below resets it to null.
						return;
					}
					//m_WebViewManager 初期化
					m_WebViewManager = WebViewManager.Instance;
					//概要欄確認
					data = (WebUrlData)Resources.Load ("Prefabs/9300_WebView/BattleUrlData");
					//URL固定化　つまる所　Resource/WebUrlDataに長い文章新規作成する。
					data.url = MLDebugHost.APP_HOST + "help/index4.php";
					//URLをモーダルを送る。
					m_WebViewManager.CloseCallBack = () => {
						// This hook and the modal's callback both end the view, clear the manager
						// and set m_close_wait to 5, keeping the skip button inert for five
						// frames; the modal callback also fires the close-menu hook.
						m_WebViewManager.end ();
						m_WebViewManager = null;
						m_close_wait = 5;
					};

					UIModalPassingData tmp_webview = m_ng_root.m_manager.Open<UIModalPassingDataForWebView> (UIStaticRoot.GetUIStaticObjectPool ().m_ModalWebView)
						.Args (m_WebViewManager, data)
						.Callback (() => {
							if (m_WebViewManager != null) {
								m_WebViewManager.end ();
								m_WebViewManager = null;
							}
							m_close_wait = 5;
							closeMenuCallback ();
						});
					tmp_webview.GetComponent<UIPanel> ().depth = 150;
				} else {
					closeMenuCallback ();
				}			
			});
			// The open-menu hook runs right after the option modal opens. The close hook runs only
			// when the sound modal or the help modal closes, or when a choice other than 1 or 2
			// is made.
			openMenuCallback ();
		});
		
		//下メニュー
		m_command = new BattleUICommand ();
		m_command.Create (m_root_mc);
		
		//オートを初期化
		m_auto = false;

		//メッセージ
		m_message = new BattleUIMessage ();
		m_message.Init (m_root_mc.getChildByPath<MovieClip> ("m_mc_battle_footer/m_mc_battleMessage"));

		//ステータス
		m_status_ctrl = new BattleUIStatusCtrl ();
		m_status_ctrl.Create (m_root_mc.getChildByPath<MovieClip> ("m_mc_battle_footer/m_mc_statePanel"));

		//ライド
		m_ride = new BattleUIRide ();
		m_ride.Create (m_root_mc);

		//Skip
		m_btn_skip = new ButtonUIWrap ();
		m_btn_skip.Init (m_root_mc.getChildByPath<MovieClip> ("m_bt_skip"), false);
		// Skip is ignored while a modal is open or during the post-help countdown. The confirm
		// dialog opens before the open-skip hook runs, and the player's yes or no is later passed
		// to the close-skip hook.
		m_btn_skip.OnClickEvent (() => {
			if (IsOpenModal ()) {
				return;
			}
			//プレイ中はメニュータッチ無効
			if(m_close_wait > 0){
				return;
			}
			confirmSkip (f => {
				if (null != m_close_skip_action) {
					m_close_skip_action (f);
				}
			});
			if (null != m_open_skip_action) {
				m_open_skip_action ();
			}
		});
		
		//武器
		m_weapon.Create (m_root_mc);

		// Commands start disabled; SetActive enables them once a character with a known parameter
		// becomes active.
		EnableCommand (false);

		m_bReady = true;

		// tutorial return
		if (TQ_MainControl.Dungeon_RoomSet_TQ3 && TQ_MainControl.Battle_Free_Cmd) {
			// With both tutorial flags set, the human and tank buttons, every command button, and
			// the weapon open, close and item buttons are registered with the tutorial manager
			// with no callback.
			MLTutorialManager.SetActiveBtnSwf (m_command.m_button_human, null, BtnClick.Continue);
			MLTutorialManager.SetActiveBtnSwf (m_command.m_button_tank, null, BtnClick.Continue);
			foreach (var tmp_item in m_command.m_button_list) {
				MLTutorialManager.SetActiveBtnSwf (tmp_item, null, BtnClick.Continue);
			}

			MLTutorialManager.SetActiveBtnSwf (m_weapon.m_button_op, null, BtnClick.Continue);
			MLTutorialManager.SetActiveBtnSwf (m_weapon.m_button_cl, null, BtnClick.Continue);
			foreach (var tmp_item in m_weapon.m_item_ctrl.list) {
				MLTutorialManager.SetActiveBtnSwf (tmp_item, null, BtnClick.Continue);
			}
		}

		m_active_id = 0;
	}

	/// <summary>
	/// Each resource is null-checked and nulled after release, so a second Term call only resets
	/// the tutorial list again.
	/// </summary>
	public void Term ()
	{
		if (null != m_root_mc) {
			UniSwf.layer.sub.removeChild (m_root_mc);
			MovieClipPlayer.unloadSwf (m_root_mc.swfUri.swf);
			m_root_mc = null;
		}
		if (null != m_status_ctrl) {
			m_status_ctrl.Destroy ();
			m_status_ctrl = null;
		}
		if (null != m_weapon) {
			UnityEngine.Object.Destroy (m_weapon.gameObject);
			m_weapon = null;
		}
		if (null != m_abm) {
			m_abm.Dispose ();
			m_abm = null;
		}

		if (TQ_MainControl.Dungeon_RoomSet_TQ3) {
			MLTutorialManager.ResetActiveBtnList ();
		}
	}

	private void Update ()
	{
		//プレイ中はメニュータッチ無効
		if (m_close_wait > 0) {
			m_close_wait--;
		}

		if (null == m_command) {
			return;
		}
		
		// Auto flag changed.
		if (m_auto != m_command.Auto) {
			AutoCommand (m_auto);
		}

		// tutorial update
		if (TQ_MainControl.Dungeon_RoomSet_TQ3) {

			// 3-6 攻撃
			if (TQ_MainControl.Battle_EnableAttack == true) {
				// Each tutorial step consumes its flag on the first frame it is seen, so the arrow
				// and button hook are set up once.
				TQ_MainControl.Battle_EnableAttack = false;
				MLTutorialGUI.ShowArrowSwf (Arrow.Down, m_command.m_button_human.instance);
				MLTutorialManager.SetActiveBtnSwf (m_command.m_button_human, () => {
					MLTutorialGUI.HideArrowAll ();
					TQ_MainControl.Battle_ClickAttack = true;
				}, BtnClick.Once);
			}
			// 3-13 リカバリ表示
			if (TQ_MainControl.Battle_3_13_Start == true && TQ_MainControl.Battle_3_13_StartRecovery == false) {
				// Battle_3_13_Start stays set, so Battle_3_13_StartRecovery is what stops this
				// arrow from being shown again every frame.
				TQ_MainControl.Battle_3_13_StartRecovery = true;
				MLTutorialGUI.ShowArrowSwfLT (Arrow.Down, m_command.m_button_list [2].instance);
			}
			// 3-22 オート説明
			if (TQ_MainControl.Battle_3_22_Start == true) {
				TQ_MainControl.Battle_3_22_Start = false;
				TQ_MainControl.Battle_EnableAuto = true;
				Int32 tmpArrowId = MLTutorialGUI.ShowArrowSwf (Arrow.Down, m_command.m_button_human.instance);
				GameObject tmpArrowObj = MLTutorialGUI.GetArrowObject (tmpArrowId);
				Vector3 tmpBase = tmpArrowObj.transform.localPosition;
				// The auto hint is placed relative to the new arrow, 85 units left and 90 up from
				// its local position, keeping its z.
				m_sp_auto_hint.transform.localPosition = new Vector3 (tmpBase.x - 85.0f, tmpBase.y + 90.0f, tmpBase.z);
				m_sp_auto_hint.enabled = true;
			}
		}
		
	}

	// Use LateUpdate() because the update of GameObject is Late Update.
	private void LateUpdate ()
	{
		if (null != m_message) {
			m_message.Update ();
		}
	}

	/*
	 * （Control）
	 */

	//
	// = 表示
	//
	public void Open ()
	{
		m_command.Open ();
		m_status_ctrl.Open ();
		m_weapon.OpenEquip ();
	}

	//
	// = 非表示
	//
	public void Close ()
	{
		m_command.Close ();
		m_status_ctrl.Close ();
		m_weapon.CloseEquip ();
	}

	/*
	 * 武器リストを閉る
	 */
	public void WeaponListCancel ()
	{
		m_weapon.SetCharacterParam (null);
	}

	/*
	 * 警告文を投げる
	 */
	public void SetText (string msg)
	{
		// A null or empty message hides the message bar instead of showing a blank one.
		m_message.SetText (msg);
		m_message.Show (!string.IsNullOrEmpty (msg));
	}

	/*
	 * 行動するキャラクターをセットする
	 */
	public void SetActive (long user_character_id)
	{
		// The status panel always gets the id. If it has no parameter for that id, commands are
		// disabled and the weapon and attack button are left unchanged. The ride panel is
		// refreshed only when auto is off, even with a null parameter.
		m_active_id = user_character_id;
		m_status_ctrl.SetActive (user_character_id);
		
		UIBattleCharacterParam chara = m_status_ctrl.GetParam (user_character_id);
		if (null != chara) {
			m_command.ChangeAttackButton (chara.m_is_ride, false);
			EnableCommand (true);
			updateWeapon (chara);
		} else {
			EnableCommand (false);
		}

        if (!m_command.Auto) {
            m_ride.UpdateParam(chara);
		}
	}

	/*
	 * ダメージを受ける
	 */
	public void Damage (long user_character_id, Action onEndCallback = null)
	{
		m_status_ctrl.Damage (user_character_id, onEndCallback);
	}

	/*
	 * HPを回復する
	 */
	public void RecoveryHP (long user_character_id)
	{
		m_status_ctrl.RecoveryHP (user_character_id);
	}

	/*
	 * SPを回復する
	 */
	public void RecoverySP (long user_character_id)
	{
		m_status_ctrl.RecoverySP (user_character_id);
	}
	
	/*
	 * ステータスを回復する
	 */
	public void RecoveryStatus (long user_character_id)
	{
		m_status_ctrl.RecoveryStatus (user_character_id);
	}

	/*
	 * 復活する
	 */
	public void RecoveryRevival (long user_character_id)
	{
		m_status_ctrl.RecoveryRevival (user_character_id);
	}

	/*
	 * 画面外に移動する
	 */
	public void Remove (long user_character_id, Action onEndCallback = null)
	{
		m_status_ctrl.Remove (user_character_id, onEndCallback);
	}
	
	/*
	 * 画面内に移動する
	 */
	public void Comeback (long user_character_id, Action onEndCallback = null)
	{
		m_status_ctrl.Comeback (user_character_id, onEndCallback);
	}

	/*
	 * ダメージやメッセージを表示する
	 */
	public void SetMark (long user_character_id)
	{
		m_status_ctrl.SetMark (user_character_id);
	}

    // 表示を更新する.
    public void UpdateParam() {
        // Weapons follow the first listed character whose m_turn_no is 1, while the ride panel
        // follows the active character, which may differ; the ride panel gets null if no entry
        // matches m_active_id.
        m_status_ctrl.UpdateParam();
        
        // Updata weapon.
        foreach (var param in m_character_param_list) {
            if (1 == param.m_turn_no) {
                updateWeapon(param);
                break;
            }
        }

        // Updata parameter.
        UIBattleCharacterParam param_active = GetActiveCharacterParam();
        m_ride.UpdateParam(param_active);
    }

    /*
	 * ライドを更新する
     * ここでライド、ライド解除のフラグを立てているので、キャラアニメーション終了時に更新をかけるのが望ましい。
	 * そして常に繰り返すのでなく、変化があった時のみ更新をかけるのが望ましい。
	 */
    public void UpdateRide ()
	{
		// Same refresh as SetActive, but it stops after the status update when no character is
		// active, and it passes true as ChangeAttackButton's second argument where SetActive
		// passes false.
		m_status_ctrl.UpdateParam ();
		UIBattleCharacterParam chara = GetActiveCharacterParam ();
		if (chara != null) {
			updateWeapon (chara);
			m_command.ChangeAttackButton (chara.m_is_ride, true);
			m_ride.UpdateParam(chara);
		}
	}
	
	/*
	 * オートを切り替える
	 */
	public void AutoCommand (bool f)
	{
		// Both flags are written together, so Update sees no difference next frame. Turning auto
		// on closes the weapon list, sets the ride panel to MODE.NONE and hides the tutorial auto
		// hint; turning it off changes nothing else.
		m_command.Auto = f;
		m_auto = f;
		if (f) {
			WeaponListCancel ();
			m_ride.Mode (BattleUIRide.MODE.NONE, false);

			m_sp_auto_hint.enabled = false;
		}
		
	}
	
	/*
	 * キャラクターを追加する
	 */
	public void AddCharacter (UIBattleCharacterParam chara_param)
	{
		// A null parameter is kept out of the list but still handed to the status controller.
		if (null != chara_param) {
			m_character_param_list.Add (chara_param);
		}
		m_status_ctrl.AddCharacter (chara_param);
	}

	/*
	 * 敵キャラクターターゲットリストを表示する
	 */
	public void OpenTargetMonster (object item, System.Action onCancelCallback)
	{
		// Commands stay disabled while the target list is open; closeTargetMonsterCallback later
		// runs the stored cancel hook and re-enables them.
		m_cancel_target_monster = onCancelCallback;
		m_ng_root.m_target_manager.Open (item, closeTargetMonsterCallback);
		//エネミー選択画面で、戦闘UIの調整
		EnableCommand(false);
	}

	void closeTargetMonsterCallback ()
	{
		if (null != m_cancel_target_monster) {
			m_cancel_target_monster ();
		}
		if (0 != m_active_id) {
		//エネミー選択画面で、戦闘UIの調整
		EnableCommand(true);
		}
	}

	//
	// 閉じます。
	//
	public void CloseTargetMonster ()
	{
		// Clearing the hook first means any later closeTargetMonsterCallback skips the cancel
		// action.
		m_cancel_target_monster = null;
		m_ng_root.m_target_manager.Close ();
	}

	/*
	 * 指定キャラの防御
	 */
	public void Protect (long my_id, long target_id, Action onEndCallback = null)
	{
		m_status_ctrl.Protect (my_id, target_id, onEndCallback);
	}

	/*
	 * ステータスの座標を取得
	 */
	public Vector2 GetStatusPos (long user_character_id)
	{
		return m_status_ctrl.GetStatusPos (user_character_id);
	}
	
	/*
	 * コントロールの有効ハンドリング
	 */
	public void EnableCommand (bool f)
	{
		m_command.SetEnable (f);
		m_status_ctrl.SetEnable (f);
		m_weapon.SetEnable (f);
		m_ride.SetEnable (f);
	}
	
	/*
	 * アクションキャラクターの情報を取得
	 */
	public UIBattleCharacterParam GetActiveCharacterParam ()
	{
		// Linear search returning the first entry whose id equals m_active_id, or null when none
		// does.
		foreach (UIBattleCharacterParam param in m_character_param_list) {
			if (m_active_id == param.m_user_character_id) {
				return param;
			}
		}
		return null;
	}

	public bool IsOpenModal ()
	{
		// True while the modal manager holds at least one modal; the pause and skip buttons check
		// this before acting.
		return 0 < m_ng_root.m_manager.modals.Count;
	}

	public void EnableSkip (bool f)
	{
		m_btn_skip.enable = f;
	}

	public void VisibleSkip (bool f)
	{
		m_btn_skip.instance.visible = f;
	}
    
	public void CloseModalAll ()
	{
		foreach (var modal in m_ng_root.m_manager.modals) {
			modal.Close ();
		}
	}

	/*
	 * リザルト画面
	 */
	public void Result (NReq_battle_end_battle.ResponseData res, int add_gold, int add_exp, System.Action closeCallback)
	{
		UIBattleCharacterParam[] ui_param_list = m_character_param_list.ToArray ();
		var result_status = NGUITools.AddChild<BattleUIResultStatus> (this.m_ng_root.gameObject, m_ng_root.m_swf_result_status);

		// レベルアップした
		result_status.Play (ui_param_list, add_exp, res.character_level_max, delegate () {
			// Once the status animation finishes, the item modal opens. When the status screen
			// starts closing, the item modal is closed, and closeCallback runs only after the
			// status screen has finished closing.
			var result_item = m_ng_root.m_manager.Open<BattleModalResultItem> (m_ng_root.m_mo_result_item).Args (res.drop_item, res.dig_item, add_gold, add_exp, res.rental_tank_gold);

			result_status.closeStartCallback = () => { result_item.modal.Close (); };
			result_status.closeEndCallback = () => {
				if (null != closeCallback) {
					closeCallback ();
				}
			};
			//
			// レベルアップした時用ボイス.
			//
			if (res.user_character_param != null) {
				//
				// レベルアップしたキャラを探す.
				//
				List <long> lvUpUserCharacterIdList = new List <long> ();
				// A character counts as levelled up when the response level differs from the level
				// in its UI parameter, for example 12 in the list and 13 in the response. Response
				// entries with no matching list entry are skipped.
				foreach (var parts in res.user_character_param) {
					foreach (var ui_param in ui_param_list) {
						if (ui_param.m_user_character_id == parts.user_character_id) {
							if (ui_param.m_user_character_param.level != parts.level) {
								lvUpUserCharacterIdList.Add (parts.user_character_id);
							}
							break;
						}
					}
				}

				if (0 < lvUpUserCharacterIdList.Count) {
					//
					// ランダムで一人再生.
					//
					var id = RandomUtil.Get (lvUpUserCharacterIdList);
					var character = Global.param.user.GetUserCharacterData (id);
					AudioManager.PlayBattleVoice (character, AudioManager.BattleVoice.LvUp);
				}
			}
		});
	}

	/*
	 * リザルトポスター画面
	 */
	public void Poster (string wanted_id, System.Action closeCallback)
	{
		// closeCallback runs at once when no poster entry exists for wanted_id, and otherwise
		// after the poster finishes playing.
		NR_parts_mst_wanted poster = Global.param.master.GetMstWantedData (wanted_id);
		if (null != poster) {
			var poster_swf = NGUITools.AddChild<BattleUIPosterSwf> (m_ng_root.gameObject, m_ng_root.m_swf_poster);
			poster_swf.Play (poster, delegate () {
				if (null != closeCallback) {
					closeCallback ();
				}
			});
		} else {
			if (null != closeCallback) {
				closeCallback ();
			}
		}
	}

	/*
	 * ゲームオーバー時のコンテニュー画面
	 */
	public void Continue (string battle_token, int kill_per, int enemy_level, System.Action<bool> callback)
	{
		// The player must hold at least mt in mt_all to reach the continue check; the amount
		// charged is CONTINUE_COST for no_lp_num.
		Int32 mt = 100;
		Int32 level = 0;
		Int32 no_lp_num = 0;
		
		// Calc no_lp_num, level_total.
		foreach(var chara_info in m_character_param_list) {
			// Only non-helper characters at hp 0 with lp 0 or less add one, and any tank with sp 0
			// and lp 0 or less adds another. Levels of every entry, helpers included, are summed.
			bool charaFainted = chara_info.m_user_character.helper_user_id == 0 && chara_info.m_hp == 0;
			if (charaFainted && chara_info.m_lp <= 0) {
				no_lp_num++;
			}
			if (chara_info.m_tank_param != null) {
				if (chara_info.m_tank_param.m_sp == 0 && chara_info.m_tank_param.m_lp <= 0) {
					no_lp_num++;
				}
			}
			level += chara_info.m_user_character_param.level;
		}

		// Calc level_ave.
		if (0 < m_character_param_list.Count) {
			// Integer average: levels 10, 11 and 13 give 34 / 3 = 11. An empty list leaves level
			// at 0.
			level = level / m_character_param_list.Count;
		}
		
		// A diff of 10 or more is VERY_HARD, 4 or less is NORMAL, and 5 to 9 is HARD; enemy level
		// 20 against an average of 11 gives 9, which is HARD.
		var diff = enemy_level - level;
		BattleModalContinue.DIFFICULTY continue_difficulty;
		if (10 <= diff) {
			continue_difficulty = BattleModalContinue.DIFFICULTY.VERY_HARD;
		} else if (diff <= 4) {
			continue_difficulty = BattleModalContinue.DIFFICULTY.NORMAL;
		} else {
			continue_difficulty = BattleModalContinue.DIFFICULTY.HARD;
		}
		m_ng_root.m_manager.Open<BattleModalContinue> (m_ng_root.m_mo_continue).Args (kill_per, continue_difficulty, CONTINUE_COST [no_lp_num]).Callback (delegate (bool e1) {
			// コンテニュー
			if (e1) {
				if (Global.param.user.user_param.mt_all >= mt) {
					m_ng_root.m_manager.Open<BattleModalContinueCheck> (m_ng_root.m_mo_continue_check).Args (CONTINUE_COST [no_lp_num]).Callback (delegate (bool e2) {
						if (e2) {

							// APIを投げる
							NReq_battle_start_continue api_sc = new NReq_battle_start_continue ();
							// Start-continue is sent first; only if its response has no error is
							// the user parameter stored and end-continue sent. callback(true)
							// fires only when end-continue also succeeds, and the blocker started
							// after this call is ended on every response path.
							api_sc.start (battle_token, CONTINUE_COST [no_lp_num], no_lp_num, delegate(NReq_battle_start_continue.ResponseData response_sc) {


								// 通信エラーだったら終了
								if (ErrorCheck.ResponceErrorCheck (response_sc.header))
								{
								    InteractionBlocker.End();
									return;
								}
								Global.param.user.SetUserParam (response_sc.user_param);

							    // APIを投げる
							    NReq_battle_end_continue api_ec = new NReq_battle_end_continue();
							    api_ec.start(battle_token, delegate(NReq_battle_end_continue.ResponseData response_ec)
							    {
							        // 通信エラーだったら終了
							        if (!ErrorCheck.ResponceErrorCheck(response_ec.header))
							        {
							            // コンティニューを返す
							            callback(true);
							        }

							        InteractionBlocker.End();
							    });
							});

						    InteractionBlocker.Start();
						} else {
							// Declining the cost check reopens the whole continue flow,
							// recomputing the cost from the current list.
							Continue (battle_token, kill_per, enemy_level, callback);
						}
					});
				} else {
					// Without enough balance a warning opens: accepting returns to the continue
					// modal, and refusing asks whether to give up the battle.
					m_ng_root.m_manager.Open<BattleModalContinueWarning> (m_ng_root.m_mo_continue_warning).Args ().Callback (delegate (bool e2) {
						if (e2) {
										Continue (battle_token, kill_per, enemy_level, callback);

						} else {
							confirmNotContinue (f => {
								// Stop this battle and return to Title.
								if (f) {
									callback (false);
								} else {
									Continue (battle_token, kill_per, enemy_level, callback);
								}
							});
						}
					});
				}
			} else {
				// Refusing to continue needs a second confirmation: callback(false) fires only on
				// yes, otherwise the continue modal reopens.
				confirmNotContinue (f => {
					// Stop this battle and return to Title.
					if (f) {
						callback (false);
					} else {
						Continue (battle_token, kill_per, enemy_level, callback);
					}
				});
			}
		});
	}

	/*
	 * 内部
	 */
	private void updateWeapon (UIBattleCharacterParam chara)
	{
		// The weapon list only gets a new character while it is closed, so an open list is not
		// switched under the player.
		if (m_weapon.IsClose ()) {
			m_weapon.SetCharacterParam (chara);
		}
	}

	void confirmNotContinue (System.Action<bool> action)
	{
		m_ng_root.m_manager.GetComponent<UIModalGeneralPurpose> ().Confirm (
			TextGet.GetText (StringTableKeys.KEY.continue_modal_dont_continue_confirm), 
			e => {
				action (e); //Repeat, get out of this battle.
			});
	}

	void confirmSkip (System.Action<bool> action)
	{
		m_ng_root.m_manager.GetComponent<UIModalGeneralPurpose> ().Confirm (
			TextGet.GetText (StringTableKeys.KEY.skip_modal), 
			e => {
				action (e); //Repeat, get out of this battle.
			}, 
			UIModalCallbackTiming.Default,
			UIModalGeneralPurposeFlags.Big);
	}
	
	/*
	 * Control Events
	 */
	public void OnClickEvent_CommandBtn (Action<ButtonUIWrap> i_button)
	{
		m_command.OnClickEvent (i_button);
	}

	/*
	 * Control Events
	 */
	public void OnClickEvent_CommandAuto (Action i_action)
	{
		m_command.OnAutoEvent (i_action);
	}

	public void OnClickEvent_RideBtn (Action<ButtonUIWrap> i_button)
	{
		m_ride.OnClickEvent (i_button);
	}

	public void OnClickEvent_OpenWeaponBtn (Action i_action)
	{
		m_weapon.OnOpenEvent (i_action);
	}
	
	public void OnClickEvent_CloseWeaponBtn (Action<long> i_user_weapon_id)
	{
		m_weapon.OnCloseEvent (i_user_weapon_id);
	}

	/// <summary>
	/// Skip and menu hooks are held one at a time; registering again replaces the previous hook,
	/// and a null hook is never called.
	/// </summary>
	public void OnClickEvent_OpenSkip (Action i_action)
	{
		m_open_skip_action = i_action;
	}
	
	public void OnClickEvent_CloseSkip (Action<bool> i_action)
	{
		m_close_skip_action = i_action;
	}

	public void OnClickEvent_OpenMenu (Action i_action)
	{
		m_open_menu_action = i_action;
	}
	public void OnClickEvent_CloseMenu (System.Action i_action)
	{
		m_close_menu_action = i_action;
	}

	public bool DebugIsRide (long id)
	{
		return m_status_ctrl.IsRide (id);
	}
}
