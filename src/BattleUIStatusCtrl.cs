/*
 * Manages four fixed status-panel slots and routes per-character commands by user character id to
 * the matching BattleUIStatus. Create hides every slot and sets up the shared ailment popup.
 * AddCharacter fills the next slot in call order, and Open pads the rest with empty panels before
 * playing every open animation. Lookups scan the list, and commands for unknown ids are ignored.
 * Clicking a panel with ailments opens the popup with an icon number for each active ailment.
 */
using System;
using pumpkin.display;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class BattleUIStatusCtrl
{
	private const int CHARA_MAX = 4;

	private MovieClip m_target;

	//キャラの最大数だけ作っておく
	//作っておかないと不等間隔になった時に困る
	private List<BattleUIStatus> m_list;

	/// <summary>
	/// Must run before AddCharacter and Open, since it creates the list they append to.
	/// </summary>
	public void Create(MovieClip target)
	{
		m_target = target;
		m_list = new List<BattleUIStatus>();
		for(int i=0; i<CHARA_MAX; i++){
			var mc = m_target.getChildByPath<MovieClip>(string.Format("m_mc_statePanel{0}", (i+1)));
			mc.gotoAndStop(mc.totalFrames);
			mc.visible = false;
		}
		m_bad2 = new BadStateWrapper();
		m_bad2.Init(m_target);
	}

	public void Destroy()
	{
		if(m_list != null)
		{
			foreach(var e in m_list){
				e.Destroy();
			}
			m_list = null;
		}
	}
	public void Open()
	{
		var num = m_list.Count;
		// For example, with two characters added, slots 3 and 4 receive panels with a null
		// parameter.
		for(int i=num; i<CHARA_MAX; i++){
			AddCharacter(null);
		}
		m_list.Do(e=>{
			e.Open();
		});
	}
	public void Close()
	{
		m_list.Do(e=>{
			e.Close();
		});
	}

	public void AddCharacter(UIBattleCharacterParam param)
	{
		// The slot is the current count, so index 0 binds "m_mc_statePanel1".
		var index = m_list.Count;
		var mc = m_target.getChildByPath<MovieClip>(string.Format("m_mc_statePanel{0}", (index+1)));
		var mc_status = new BattleUIStatus();
		mc_status.Init(mc, param, index);
		mc_status.Callback = onCallback;
		m_list.Add(mc_status);
	}

	public void UpdateParam()
	{
		foreach(var e in m_list){
			e.UpdateParam(false);
		}
	}

	public UIBattleCharacterParam GetParam(long id)
	{
		foreach(var e in m_list){
			if(e.id == id) return e.chara_param;
		}
		return null;
	}
	public UIBattleTankParam GetTankParam(long id)
	{
		foreach(var e in m_list){
			if(e.id == id) return e.tank_param;
		}
		return null;
	}

	/// <summary>
	/// Only panels whose id matches are shown as active; all others are switched to inactive.
	/// </summary>
	public void SetActive(long id)
	{
		foreach(var e in m_list){
			e.SetActive(e.id == id);
		}
	}

	public void Damage(long id, Action onEndAction = null)
	{
		var e = getStatus(id);
		if(e != null) e.Damage(onEndAction);
	}

	public void RecoveryHP(long id)
	{
		var e = getStatus(id);
		if(e != null) e.Recovery(BattleUIStatus.RECOVERY.HP);
	}

	public void RecoverySP(long id)
	{
		var e = getStatus(id);
		if(e != null) e.Recovery(BattleUIStatus.RECOVERY.SP);
	}

	public void RecoveryStatus(long id)
	{
		var e = getStatus(id);
		if(e != null) e.Recovery(BattleUIStatus.RECOVERY.STATUS);
	}

	public void RecoveryRevival(long id)
	{
		var e = getStatus(id);
		if(e != null) e.Recovery(BattleUIStatus.RECOVERY.REVIVAL);
	}

	public void Remove(long id, Action onEndAction = null)
	{
		var e = getStatus(id);
		if(e != null) e.RemoveAction(onEndAction);
	}

	public void Comeback(long id, Action onEndAction = null)
	{
		var e = getStatus(id);
		if(e != null) e.ComebackAction(onEndAction);
	}

	public void SetMark(long id)
	{
		var e = getStatus(id);
		if(e != null) e.SetMark(true);
	}

	public void Ride(long id, bool f)
	{
		var e = getStatus(id);
		if(e != null) e.is_ride = f;
	}
	public bool IsRide(long id){
		var e = getStatus(id);
		return e == null ? false : e.is_ride;
	}

	public void SetEnable(bool f){
		m_target.mouseEnabled = f;
	}

	/// <summary>
	/// Chains the animations through end callbacks. This panel exits, is moved onto the target's
	/// row while the target exits, re-enters and takes damage. The target then returns, and this
	/// panel exits, resets its offset and re-enters before the action runs.
	/// </summary>
	public void Protect(long my_id, long target_id, Action action = null)
	{
		Remove(my_id, ()=>{
			var status_my = getStatus(my_id);
			var status_target = getStatus(target_id);
			if(status_target != null){
				// The offset is the difference in background y; for example, a target at 200 and
				// this panel at 100 gives y = 100, placing it on the target's row.
				status_my.mc_anim.y = status_target.GetBgPosY() - status_my.GetBgPosY();
				Remove(target_id);
			}
			Comeback(my_id, ()=>{
				Damage(my_id, ()=>{
					Comeback(target_id);
					Remove(my_id, ()=>{
						getStatus(my_id).mc_anim.y = 0;
						Comeback(my_id, ()=>{if(action!=null)action();});
					});
				});
			});
		});
	}

	/// <summary>
	/// An unknown id yields the zero vector; otherwise the result is the background's stage
	/// position plus three quarters of the panel width and half its height, e.g. width 400 adds 300
	/// to x.
	/// </summary>
	public Vector2 GetStatusPos(long id)
	{
		var ret = new Vector2();
		var e = getStatus(id);
		if(e != null)
		{
			ret = UniSwf.GetStagePos(e.mc_bg);
			ret.x += e.mc_root.width / 4 * 3;
			ret.y += e.mc_root.height / 2;
		}
		return ret;
	}

	private BattleUIStatus getStatus(long id)
	{
		foreach(var e in m_list){
			if(e.id == id) return e;
		}
		return null;
	}

	/////////////////////////////////////
	//以下は状態異常シンボルの共通処理

	private BadStateWrapper m_bad2;

	/// <summary>
	/// The request is ignored while the popup is already visible. The array is sized by
	/// GetBadStatusNum and filled in the same continuous, temporary, gas order with the same NONE
	/// checks, so every entry is written.
	/// </summary>
	private void onCallback(BattleUIStatus status)
	{
		if(m_bad2.instance.visible) return;

		var param = status.chara_param;
		int[] status_id = new int[status.GetBadStatusNum()];
		int index = 0;
		var sa = param.GetStatusContinues(param.m_is_ride);
		if(sa != MLConstantEnum.STATUS_ABNORMAL.NONE) status_id[index++] = getIconStatusNo(sa);
		sa = param.GetStatusTemporary(param.m_is_ride);
		if(sa != MLConstantEnum.STATUS_ABNORMAL.NONE) status_id[index++] = getIconStatusNo(sa);
		sa = param.GetStatusGas(param.m_is_ride);
		if(sa != MLConstantEnum.STATUS_ABNORMAL.NONE) status_id[index++] = getIconStatusNo(sa);

		m_bad2.Open(status.mc_chara_icon, status_id, status.mc_bad_icon);
	}

	/// <summary>
	/// Any status not listed maps to 0.
	/// </summary>
	private int getIconStatusNo(MLConstantEnum.STATUS_ABNORMAL sa)
	{
		int no = 0;
		switch(sa){
		case MLConstantEnum.STATUS_ABNORMAL.POISON: no = 3; break;
		case MLConstantEnum.STATUS_ABNORMAL.ACID: no = 4; break;
		case MLConstantEnum.STATUS_ABNORMAL.PARALYSIS: no = 5; break;
		case MLConstantEnum.STATUS_ABNORMAL.SLEEP: no = 8; break;
		case MLConstantEnum.STATUS_ABNORMAL.CONFUSE: no = 7; break;
		case MLConstantEnum.STATUS_ABNORMAL.FLAME: no = 9; break;
		case MLConstantEnum.STATUS_ABNORMAL.FREEZE: no = 6; break;
		case MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD: no = 11; break;
		case MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP: no = 12; break;
		case MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS: no = 13; break;
		case MLConstantEnum.STATUS_ABNORMAL.GAS_POISON: no = 14; break;
		case MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE: no = 15; break;
		}
		return no;
	}
}
