/*
 * Drives one character's status panel in the battle UI. Init binds a MovieClip slot and a
 * character parameter, and UpdateParam then refreshes the gauge, ailment marks, ride state and
 * turn number from that parameter. Damage and Recovery start the gauge in effect mode, and the
 * effect ends when the damage clip reaches its last frame or the recovery tween completes.
 * RemoveAction and ComebackAction play exit or enter labels and queue a callback, which Update (on
 * ENTER_FRAME) fires once the clip stops playing. An empty slot (null parameter) is greyed out
 * with its panel hidden, and the methods that read the parameter return early.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.tweener;
using pumpkin.swf;

using UniLinq;
using System;
using UnityEngine;

public class BattleUIStatus
{
	/// <summary>
	/// Selects which effect clip Recovery shows; any value other than HP, SP or STATUS falls
	/// through to the comeback clip.
	/// </summary>
	public enum RECOVERY{
		HP,
		SP,
		STATUS,
		REVIVAL,
	}

	private MovieClip m_mc_anim;
	public MovieClip mc_anim{get{return m_mc_anim;}}
	private MovieClip m_target;
	private MovieClip m_mc_bg;
	public MovieClip mc_bg{get{return m_mc_bg;}}
	private MovieClip m_mc_root;
	public MovieClip mc_root{get{return m_mc_root;}}
	private MovieClip m_mc_turn;
	private BattleUIStatusGauge m_gauge;
	private MovieClip m_mc_playerIcon;
	/// <summary>
	/// Returns the avatar photo clip when Init loaded a photo, otherwise the blank icon; the
	/// controller anchors the ailment popup here, so it relies on Init having run with a parameter.
	/// </summary>
	public MovieClip mc_chara_icon{
		get{
			if(m_mc_playerIcon.visible)
				return m_mc_playerIcon;
			else
				return m_mc_iconBlank;
		}
	}
	private MovieClip m_mc_iconBlank;
	private OnCallback m_callback;
	public OnCallback Callback{
		set{m_callback = value;}
	}
	public delegate void OnCallback(BattleUIStatus status);

	private UIBattleCharacterParam m_chara_param;
	public UIBattleCharacterParam chara_param{
		get{return m_chara_param;}
	}
	public UIBattleTankParam tank_param{
		get{return m_chara_param == null ? null : m_chara_param.m_tank_param;}
	}
	private MovieClip m_mc_tank_icon;
	private MovieClip m_mc_bad_icon;
	public MovieClip mc_bad_icon{get{return m_mc_bad_icon;}}
	private ButtonUIWrap m_btn_target;

	/// <summary>
	/// The controller looks panels up by this value; an empty slot reports 0.
	/// </summary>
	public long id{
		get{return m_chara_param == null ? 0 : m_chara_param.m_user_character_id;}
	}

	private bool m_is_ride;
	/// <summary>
	/// The setter stores the flag only locally, without writing it back to the parameter; it is
	/// ignored for an empty slot and refreshes the gauge and tank icon on every assignment.
	/// </summary>
	public bool is_ride{
		set{
			if(m_chara_param == null) return;
			m_is_ride = value;
			m_gauge.UpdateParam();
			updateTankIcon();
		}
		get{return m_is_ride;}
	}

	public void Init(MovieClip mc_main, UIBattleCharacterParam chara_param, int index)
	{
		m_mc_anim = mc_main;
		// Update runs every frame from here to fire queued remove and comeback callbacks once the
		// slot animation stops.
		m_mc_anim.addEventListener(CEvent.ENTER_FRAME, Update);
		m_mc_anim.visible = true;

		m_target = m_mc_anim.getChildByPath<MovieClip>("m_mc_player");
		m_target.resetPlaying();
		m_target.gotoAndStop("normal");
		// Registering on the last frame makes onDamageEnd run exactly when the "damage" animation
		// finishes.
		m_target.addFrameScript(m_target.totalFrames, onDamageEnd);
		m_target.visible = true;
		m_btn_target = new ButtonUIWrap();
		m_btn_target.Init(m_target, false);
		m_btn_target.OnClickEvent(onClick);

		m_chara_param = chara_param;
		// The background child is picked by slot position, e.g. index 0 gives "m_mc_player01".
		m_mc_bg = m_target.getChildByPath<MovieClip>(string.Format("m_mc_player0{0}", (index + 1)));
		m_mc_root = m_target.getChildByPath<MovieClip>("m_mc_playerPanel_Battle");
		m_mc_turn = m_mc_root.getChildByPath<MovieClip>("m_mc_turn");
		if(m_chara_param == null)
		{
			m_mc_bg.colorTransform = new Color(0.4f ,0.4f, 0.4f);
			m_target.getChildByPath<MovieClip>("m_mc_deadMark").visible = false;
			m_mc_root.visible = false;
		}
		else
		{
			m_is_ride = m_chara_param.m_is_ride;

			MovieClip mc;
			var tx = m_mc_root.getChildByPath<BitmapTextField>("m_tx_playerName");
			tx.text = m_chara_param == null ? "????" : m_chara_param.m_user_character.name;

			m_mc_playerIcon = m_mc_root.getChildByPath<MovieClip>("m_mc_playerIcon");

			AvatarModelData avatarModelData = null;

			// In the tutorial after the main tutorial is finished, the photo lookup is skipped, so
			// the photo stays hidden and mc_chara_icon returns the blank icon.
			if( ( MLTutorialManager.IsTutorial() ) &&
			    ( MLTutorialManager.IsFinishedMainTutorial() ) )
			{

			}
			else
			{
				// Avatar data is keyed by the character id as a string.
				if(AvatarAssemblerAPI.AvatarsDatas.avatars.ContainsKey(m_chara_param.m_user_character_id.ToString()))
				{
					avatarModelData = AvatarAssemblerAPI.AvatarsDatas.avatars[m_chara_param.m_user_character_id.ToString()];
				}
			}

			if(avatarModelData != null && avatarModelData.photo != null)
			{
				UniSwf.ExchangeImageResizeCenter( m_mc_playerIcon , avatarModelData.photo, 0, 0);
				m_mc_playerIcon.visible = true;
			}
			else
				m_mc_playerIcon.visible = false;

			m_mc_iconBlank = m_mc_root.getChildByPath<MovieClip>("m_mc_iconBlank");

			string job = "H";
			// Maps the class code to a frame label of the job mark; any code not listed keeps "H".
			switch(m_chara_param.m_user_character.character_class){
			case 110: job = "H"; break;
			case 120: job = "M"; break;
			case 130: job = "S"; break;
			case 140: job = "T"; break;
			case 210: job = "A"; break;
			}
			mc = m_mc_root.getChildByPath<MovieClip>("m_mc_jobMark");
			mc.gotoAndStop(job);

			m_gauge = new BattleUIStatusGauge();
			m_gauge.Init(m_mc_root, m_chara_param);

			// The recovery effect clips are parked on their last frame and hidden until Recovery
			// replays them.
			string[] bad_status_icon = {"m_mc_HpRecovery", "m_mc_SpRecovery", "m_mc_stateRecovery", "m_mc_comeBack"};
			foreach(string id in bad_status_icon){
				mc = m_mc_root.getChildByPath<MovieClip>(id);
				mc.gotoAndStop(mc.totalFrames);
				mc.visible = false;
			}

			m_mc_tank_icon = m_mc_root.getChildByPath<MovieClip>("m_mc_tankMark");
			m_mc_bad_icon = m_mc_root.getChildByPath<MovieClip>("m_mc_badStateMark");

			// The gauge is applied directly without an effect, then the turn marker is set to its
			// inactive state.
			UpdateParam(false);

			SetActive(false);
			SetMark(false);
		}
	}

	public void Destroy()
	{
		if(m_target != null)
		{
			m_target.removeFrameScript(m_target.totalFrames, onDamageEnd);
			m_target = null;
		}
		if(m_mc_anim != null)
		{
			m_mc_anim.removeEventListener(CEvent.ENTER_FRAME, Update);
			m_mc_anim = null;
		}
	}

	private Action m_remove_action;
	private Action m_comeback_action;
	private Action m_damage_action;
	/// <summary>
	/// Each queued action runs once, on the first frame m_mc_anim is not playing, and is then
	/// cleared; both may fire on the same frame.
	/// </summary>
	public void Update(CEvent e)
	{
		if(m_remove_action != null)
		{
			if(!m_mc_anim.isPlaying)
			{
				m_remove_action();
				m_remove_action = null;
			}
		}
		if(m_comeback_action != null)
		{
			if(!m_mc_anim.isPlaying)
			{
				m_comeback_action();
				m_comeback_action = null;
			}
		}
	}

	public void Open()
	{
		m_mc_anim.gotoAndPlay("start");
	}
	public void Close()
	{
		m_mc_anim.gotoAndPlay("end");
	}

	public void RemoveAction(Action onAction = null)
	{
		// The "end1" label is used when the clip has it, otherwise "end"; ComebackAction does the
		// same with "start1"/"start".
		var label = m_mc_anim.hasLabel("end1") ? "end1" : "end";
		m_mc_anim.gotoAndPlay(label);
		// A null argument leaves any previously queued action in place.
		if(onAction != null)
			m_remove_action = onAction;
	}

	public void ComebackAction(Action onAction = null)
	{
		var label = m_mc_anim.hasLabel("start1") ? "start1" : "start";
		m_mc_anim.gotoAndPlay(label);
		if(onAction != null)
			m_comeback_action = onAction;
	}

	/// <summary>
	/// With is_effect true the gauge starts its animated update, and the dead check is left to
	/// onDamageEnd or to the caller; with false both are applied at once. The ride flag is then
	/// copied from the parameter through the is_ride setter, which updates the gauge and the tank
	/// icon again.
	/// </summary>
	public void UpdateParam(bool is_effect)
	{
		if(m_chara_param == null) return;

		// The bad-state icon shows whenever at least one ailment is active.
		int num = GetBadStatusNum();
		m_mc_bad_icon.visible = (num == 0 ? false : true);

		string sleepFreeze = string.Empty;
		MovieClip mc = m_mc_root.getChildByPath<MovieClip>("m_mc_sleepFreezeMark");
		// The sleep/freeze mark reflects the temporary status for the current ride state; other
		// temporary statuses hide it.
		var st = m_chara_param.GetStatusTemporary(m_chara_param.m_is_ride);
		if(st == MLConstantEnum.STATUS_ABNORMAL.SLEEP) sleepFreeze = "sleep";
		else if(st == MLConstantEnum.STATUS_ABNORMAL.FREEZE) sleepFreeze = "freeze";
		if(sleepFreeze == string.Empty){
			mc.visible = false;
		}else{
			mc.gotoAndStop(sleepFreeze);
			mc.visible = true;
		}

		if(is_effect)
		{
			m_gauge.EffectUpdateStart();
		}
		else
		{
			m_gauge.UpdateParam();
			checkDead();
		}

		is_ride = m_chara_param.m_is_ride;

		updateTurnNo();
	}

	/// <summary>
	/// Counts how many of the continuous, temporary and gas statuses are not NONE, giving 0 to 3;
	/// for example, poisoned and asleep gives 2. An empty slot gives 0, which also blocks clicks in
	/// onClick.
	/// </summary>
	public int GetBadStatusNum()
	{
		int num = 0;
		if(m_chara_param != null)
		{
			if(m_chara_param.GetStatusContinues(m_chara_param.m_is_ride) != MLConstantEnum.STATUS_ABNORMAL.NONE)
				num++;
			if(m_chara_param.GetStatusTemporary(m_chara_param.m_is_ride) != MLConstantEnum.STATUS_ABNORMAL.NONE)
				num++;
			if(m_chara_param.GetStatusGas(m_chara_param.m_is_ride) != MLConstantEnum.STATUS_ABNORMAL.NONE)
				num++;
		}
		return num;
	}

	private void updateTurnNo()
	{
		if(m_chara_param == null) return;
		var num = m_chara_param.m_turn_no;
		// The turn_on clip is moved only for a non-zero turn number; for example, turn 2 selects
		// "t2" on both clips.
		if(num != default(int))
		{
			var mc = m_mc_turn.getChildByPath<MovieClip>("m_mc_turn_on");
			mc.gotoAndStop("t" + num);
		}
		var mc2 = m_mc_turn.getChildByPath<MovieClip>("m_mc_turn_off");
		mc2.gotoAndStop("t"+num);
	}

	/// <summary>
	/// With true, the caution clip restarts and a one-second tween rewinds it to frame 1;
	/// removeTweens stops an earlier pending rewind from cutting the new run short.
	/// </summary>
	public void SetMark(bool f)
	{
		var mc = m_mc_root.getChildByPath<MovieClip>("m_mc_cautionMark"); 
		if(mc != null)
		{
			if(f)
			{
				mc.removeTweens();
				mc.gotoAndPlay("start");
				mc.addTween("time", 1f)
					.OnComplete(()=>{
						mc.gotoAndStop(1);
					});
			}
			else
			{
				mc.gotoAndStop(1);
			}
		}
	}

	/// <summary>
	/// The on and off turn markers are kept mutually exclusive, which lets IsActive read only the
	/// on marker.
	/// </summary>
	public void SetActive(bool f)
	{
		m_mc_turn.getChildByPath<MovieClip>("m_mc_turn_on").visible = f;
		m_mc_turn.getChildByPath<MovieClip>("m_mc_turn_off").visible = !f;
		if(f){
			m_mc_turn.gotoAndPlay("on");
		}else{
			m_mc_turn.gotoAndStop("off");
		}
	}
	public bool IsActive()
	{
		return m_mc_turn.getChildByPath<MovieClip>("m_mc_turn_on").visible;
	}

	/// <summary>
	/// The callback is held until onDamageEnd runs at the last frame of the damage animation.
	/// </summary>
	public void Damage(Action onAction = null)
	{
		m_target.gotoAndPlay("damage");
		UpdateParam(true);
		if(onAction != null)
			m_damage_action = onAction;
	}
	/// <summary>
	/// The gauge effect started by UpdateParam(true) is ended when the effect clip's tween to its
	/// last frame completes, and the clip is then hidden again.
	/// </summary>
	public void Recovery(RECOVERY recovery)
	{
		UpdateParam(true);
		checkDead();

		MovieClip mc;
		if(recovery == RECOVERY.HP)
		{
			mc = m_mc_root.getChildByPath<MovieClip>("m_mc_HpRecovery");
		}
		else if(recovery == RECOVERY.SP)
		{
			mc = m_mc_root.getChildByPath<MovieClip>("m_mc_SpRecovery");
		}
		else if(recovery == RECOVERY.STATUS)
		{
			mc = m_mc_root.getChildByPath<MovieClip>("m_mc_stateRecovery");
		}
		else
		{
			mc = m_mc_root.getChildByPath<MovieClip>("m_mc_comeBack");
		}
		mc.currentFrame = 1;
		mc.visible = true;
		mc.addTween("gotoAndStop", mc.totalFrames)
			.OnComplete(()=>{
				m_gauge.EffectUpdateEnd();
				mc.visible = false;
			});
	}

	public float GetBgPosY()
	{
		return m_mc_bg.y;
	}

	/// <summary>
	/// If the character is riding and its tank is dead, the ride flag is also cleared on the
	/// parameter itself, so the status read below and later UpdateParam calls use the on-foot
	/// state. The panel is tinted grey when the character is dead, asleep or frozen.
	/// </summary>
	private void checkDead()
	{
		if(m_chara_param == null) return;
		bool is_dead = m_chara_param.IsDead();
		if(m_chara_param.m_is_ride && m_chara_param.m_tank_param.IsDead()){
			m_chara_param.m_is_ride = false;
			is_ride = false;
		}
		Color c = Color.white;
		var st = m_chara_param.GetStatusTemporary(m_chara_param.m_is_ride);
		if(is_dead || st == MLConstantEnum.STATUS_ABNORMAL.SLEEP || st == MLConstantEnum.STATUS_ABNORMAL.FREEZE) c = Color.gray;
		m_mc_root.colorTransform = c;
		m_mc_bg.colorTransform = c;

		var mc = m_target.getChildByPath<MovieClip>("m_mc_deadMark");
		if(mc != null)
		{
			mc.visible = is_dead;
		}
	}

	private void onDamageEnd(CEvent e){
		// The panel returns to "normal" before the callback runs, so the callback may start a new
		// animation.
		m_target.gotoAndStop("normal");
		checkDead();
		m_gauge.EffectUpdateEnd();
		if(m_damage_action != null)
		{
			// The field is cleared before the call, so a callback that queues a new damage action
			// keeps it.
			var action = m_damage_action;
			m_damage_action = null;
			action();
		}
	}

	private void onClick(ButtonUIWrap button){
		// A click is forwarded only when the character has at least one ailment.
		if(GetBadStatusNum() == 0) return;
		if(m_callback != null) m_callback(this);
	}

	/// <summary>
	/// Riding shows "getOn"; with no tank the icon is hidden; otherwise the tank's sp and lp choose
	/// the frame, e.g. sp 0 and lp 5 gives "wreck".
	/// </summary>
	private void updateTankIcon(){
		if(m_is_ride){
			m_mc_tank_icon.visible = true;
			m_mc_tank_icon.gotoAndStop("getOn");
		}else if(tank_param == null){
			m_mc_tank_icon.visible = false;
		}else{
			m_mc_tank_icon.visible = true;
			if(tank_param.m_sp > 0){
				m_mc_tank_icon.gotoAndStop("getOff");
			}else if(tank_param.m_lp > 0){
				m_mc_tank_icon.gotoAndStop("wreck");
			}else{
				m_mc_tank_icon.gotoAndStop("LPempty");
			}
		}
	}
}
