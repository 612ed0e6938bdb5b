/*
 * Plays the reward sequence after rewards are collected at the hunter office. `SetReward` or
 * `SetRewardQuest` stores the response arrays, the level-up count and the unlock list. `AfterShow`
 * then picks the first non-empty group, and the per-frame state machine walks talk, movie-clip and
 * modal states for it. Quest, rank-up and target modals call `checkNextState` from their callbacks
 * to choose the next group, while the wanted modal ends the sequence directly. Each consumed group
 * is counted past, zeroed or nulled so that it is not chosen twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_RewardOk : ML_UIPanelBase
{
	/// <summary>
	/// Passed as `Goto`'s second argument on the transitions that follow a shown movie clip; every
	/// other transition passes 0.
	/// </summary>
	private const int EFFECT_TIME = 90;

	public HunterOfficeScene m_scene;

	public MLUIMovieClipReward m_MovieClip;

	public MLAdvManager mlAdvManager;

	/// <summary>
	/// Each state is an `Action&lt;bool&gt;`; the states use the flag to run their setup once and
	/// to poll on later calls.
	/// </summary>
	private SimpleStateMachineWaitCnt m_StateMachine;

	/// <summary>
	/// Reward arrays from the last response. The target and wanted arrays are nulled once their
	/// modal opens, and quests are tracked by `m_quest_ct` instead.
	/// </summary>
	private NR_parts_user_quest[] m_user_quest;

	private NR_parts_user_target[] m_user_target;

	private NR_parts_user_wanted[] m_user_wanted;

	/// <summary>
	/// Number of hunter ranks gained. `_rankup` subtracts it from the current rank to get the old
	/// one: hr 12 with 2 gained shows 10 to 12. It is then zeroed.
	/// </summary>
	private int m_levelup_hr;

	private NR_parts_unlock_id_list m_unlock_id_list;

	/// <summary>
	/// Index of the next quest reward to show. It is reset in `AfterShow` and advanced in each
	/// quest modal's callback.
	/// </summary>
	private int m_quest_ct;

	/// <summary>
	/// Index of the next wanted entry to animate. It is advanced as each bounty clip starts.
	/// </summary>
	private int m_wanted_ct;

	private void Awake()
	{
		this.m_StateMachine = new SimpleStateMachineWaitCnt();
		this.m_StateMachine.Goto(new Action<bool>(this._wait), 0);
	}

	private void Start()
	{
		this.mlAdvManager.Initialize();
	}

	private void Update()
	{
		this.m_StateMachine.Update();
	}

	private void OnDestroy()
	{
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		this.m_scene.ShowChara();
		this.mlAdvManager.m_AdvWindowController.ClearMessage();
		base._endRady();
		this.m_StateMachine.Goto(new Action<bool>(this._wait), 0);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		base._endRady();
		this.m_StateMachine.Goto(new Action<bool>(this._wait), 0);
	}

	[HideInInspector]
	public override void StartPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShowPanel), 0);
		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShutPanel), 0);
		base.ShutPanel();
	}

	public void AfterShow()
	{
		// Starts at the first non-empty group, in quest, target, wanted order. When all three are
		// null or empty, no state is entered here.
		this.m_quest_ct = 0;
		this.m_wanted_ct = 0;
		if (this.m_user_quest != null && this.m_user_quest.Length > 0)
		{
			this.m_StateMachine.Goto(new Action<bool>(this._talk_quest), 0);
		}
		else if (this.m_user_target != null && this.m_user_target.Length > 0)
		{
			this.m_StateMachine.Goto(new Action<bool>(this._talk_target), 0);
		}
		else if (this.m_user_wanted != null && this.m_user_wanted.Length > 0)
		{
			this.m_StateMachine.Goto(new Action<bool>(this._talk_wanted), 0);
		}
	}

	/// <summary>
	/// This response carries quests only. Target and wanted are cleared so `checkNextState` goes
	/// from quests and rank-up straight to `_end`.
	/// </summary>
	public void SetRewardQuest(NReq_hunteroffice_receive_quest_reward.ResponseData res)
	{
		this.m_user_quest = res.user_quest;
		this.m_user_target = null;
		this.m_user_wanted = null;
		// Without a value, the previous level-up count stays. The unlock list likewise keeps its
		// old value when the response has none.
		int? levelup_hr = res.levelup_hr;
		if (levelup_hr.HasValue)
		{
			this.m_levelup_hr = res.levelup_hr.Value;
		}
		if (res.unlock_id_list != null)
		{
			this.m_unlock_id_list = res.unlock_id_list;
		}
	}

	public void SetReward(NReq_hunteroffice_receive_reward.ResponseData res)
	{
		this.m_user_quest = res.user_quest;
		this.m_user_target = res.user_target;
		this.m_user_wanted = res.user_wanted;
		int? levelup_hr = res.levelup_hr;
		if (levelup_hr.HasValue)
		{
			this.m_levelup_hr = res.levelup_hr.Value;
		}
		if (res.unlock_id_list != null)
		{
			this.m_unlock_id_list = res.unlock_id_list;
		}
	}

	/// <summary>
	/// Fills ten random target and ten random wanted entries, with ids padded to five digits (kind
	/// 7 gives TID_DLY_00007). Quests and level-up are left untouched.
	/// </summary>
	public void DummyReward()
	{
		List<NR_parts_user_target> list = new List<NR_parts_user_target>();
		for (int i = 0; i < 10; i++)
		{
			int i_kind = MathUtil.RandomRange(0, 31);
			NR_parts_user_target nR_parts_user_target = DummyDataUtility.CreateUserTarget(i, string.Format("TID_DLY_{0:D5}", i_kind));
			list.Add(nR_parts_user_target);
		}
		this.m_user_target = list.ToArray();
		List<NR_parts_user_wanted> list2 = new List<NR_parts_user_wanted>();
		for (int j = 0; j < 10; j++)
		{
			int i_enemy_id = MathUtil.RandomRange(0, 31);
			NR_parts_user_wanted nR_parts_user_wanted = DummyDataUtility.CreateUserWanted(j, string.Format("TID_WND_{0:D5}", i_enemy_id));
			list2.Add(nR_parts_user_wanted);
		}
		this.m_user_wanted = list2.ToArray();
	}

	/// <summary>
	/// Runs after each quest, rank-up or target modal closes. The priority is: remaining quests,
	/// then rank-up while the count is above 0, then targets, then wanted, otherwise `_end`. Later
	/// quests go straight to `_reward_quest` without the talk and clip. Example: two quests plus a
	/// level-up give quest 0, quest 1, then rank-up.
	/// </summary>
	private void checkNextState()
	{
		if (this.m_user_quest != null && this.m_user_quest.Length > this.m_quest_ct)
		{
			this.m_StateMachine.Goto(new Action<bool>(this._reward_quest), 0);
		}
		else if (this.m_levelup_hr > 0)
		{
			this.m_StateMachine.Goto(new Action<bool>(this._effect_rankup), 0);
		}
		else if (this.m_user_target != null && this.m_user_target.Length > 0)
		{
			this.m_StateMachine.Goto(new Action<bool>(this._talk_target), 0);
		}
		else if (this.m_user_wanted != null && this.m_user_wanted.Length > 0)
		{
			this.m_StateMachine.Goto(new Action<bool>(this._talk_wanted), 0);
		}
		else
		{
			this.m_StateMachine.Goto(new Action<bool>(this._end), 0);
		}
	}

	private void _talk_quest(bool i_bFirst)
	{
		if (i_bFirst)
		{
			this.mlAdvManager.SendLines(MLConstantEnum.SERIF.OFFICE_REWARD_QUEST, string.Empty, delegate
			{
				this.m_StateMachine.Goto(new Action<bool>(this._effect_quest), 0);
			}, true, false, true, true);
		}
	}

	/// <summary>
	/// Plays the clip once, then polls each frame until `IsShow` is true before moving on.
	/// </summary>
	private void _effect_quest(bool i_bFirst)
	{
		if (i_bFirst)
		{
			this.m_MovieClip.Play("s_mc_office_questClear", string.Empty, 0);
		}
		else if (this.m_MovieClip.IsShow())
		{
			this.m_StateMachine.Goto(new Action<bool>(this._reward_quest), Panel_RewardOk.EFFECT_TIME);
		}
	}

	private void _reward_quest(bool i_bFirst)
	{
		if (i_bFirst)
		{
			this.m_MovieClip.Hide();
			// The callback advances `m_quest_ct` before `checkNextState`; that increment is what
			// moves the sequence to the next quest or past the quests.
			this.m_scene.modalManager.Open<ModalQuestReward>(this.m_scene.m_mo_quest_reward).Args(this.m_user_quest[this.m_quest_ct]).Callback(delegate
			{
				this.m_quest_ct++;
				this.checkNextState();
			});
		}
	}

	private void _effect_rankup(bool i_bFirst)
	{
		if (i_bFirst)
		{
			this.m_MovieClip.Play("s_mc_office_rankUp", string.Empty, 0);
		}
		else if (this.m_MovieClip.IsShow())
		{
			this.m_StateMachine.Goto(new Action<bool>(this._talk_rankup), 0);
		}
	}

	private void _talk_rankup(bool i_bFirst)
	{
		if (i_bFirst)
		{
			this.mlAdvManager.SendLines(MLConstantEnum.SERIF.OFFICE_HR_UP, string.Empty, delegate
			{
				this.m_StateMachine.Goto(new Action<bool>(this._rankup), 0);
			}, true, false, true, true);
		}
	}

	private void _rankup(bool i_bFirst)
	{
		if (i_bFirst)
		{
			this.m_MovieClip.Hide();
			// The modal gets the old rank as the current hr minus the gain, the new rank, and the
			// unlock list.
			int hr = Global.param.user.user_param.hr;
			this.m_scene.modalManager.Open<ModalQuestRankup>(this.m_scene.m_mo_quest_rankup).Args(hr - this.m_levelup_hr, hr, this.m_unlock_id_list).Callback(delegate
			{
				this.checkNextState();
			});
			// Zeroed right after opening, so the callback's `checkNextState` does not return to
			// rank-up.
			this.m_levelup_hr = 0;
		}
	}

	private void _talk_target(bool i_bFirst)
	{
		if (i_bFirst)
		{
			this.mlAdvManager.SendLines(MLConstantEnum.SERIF.OFFICE_REWARD_TARGET, string.Empty, delegate
			{
				this.m_StateMachine.Goto(new Action<bool>(this._effect_target), 0);
			}, true, false, true, true);
		}
	}

	private void _effect_target(bool i_bFirst)
	{
		if (i_bFirst)
		{
			this.m_MovieClip.Play("s_mc_office_destroyTheTarget", string.Empty, 0);
		}
		else if (this.m_MovieClip.IsShow())
		{
			this.m_StateMachine.Goto(new Action<bool>(this._reward_target), Panel_RewardOk.EFFECT_TIME);
		}
	}

	private void _reward_target(bool i_bFirst)
	{
		if (!i_bFirst)
		{
			return;
		}
		this.m_MovieClip.Hide();
		// A first entry with `user_id` 0 drops the whole target group without opening a modal.
		if (this.m_user_target[0].user_id == 0L)
		{
			this.m_user_target = null;
			this.checkNextState();
			return;
		}
		// More than one entry opens the multi modal with the whole array; exactly one opens the
		// simple modal with that entry.
		bool flag = 1 < this.m_user_target.Length;
		if (flag)
		{
			this.m_scene.modalManager.Open<ModalTargetReward>(this.m_scene.m_mo_target_reward_multi).Args(this.m_user_target).Callback(delegate
			{
				this.checkNextState();
			});
		}
		else
		{
			this.m_scene.modalManager.Open<ModalTargetReward>(this.m_scene.m_mo_target_reward_simple).Args(this.m_user_target[0]).Callback(delegate
			{
				this.checkNextState();
			});
		}
		// Nulled after opening, so the callback's `checkNextState` skips targets and goes on to
		// wanted or `_end`.
		this.m_user_target = null;
	}

	private void _talk_wanted(bool i_bFirst)
	{
		if (i_bFirst)
		{
			this.mlAdvManager.SendLines(MLConstantEnum.SERIF.OFFICE_REWARD_WANTED, string.Empty, delegate
			{
				this.m_StateMachine.Goto(new Action<bool>(this._effect_wanted), 0);
			}, true, false, true, true);
		}
	}

	private void _effect_wanted(bool i_bFirst)
	{
		if (i_bFirst)
		{
			// Each pass shows one bounty clip with that enemy's poster and gold, then advances the
			// index.
			NR_parts_mst_wanted master_data = this.m_user_wanted[this.m_wanted_ct].master_data;
			this.m_wanted_ct++;
			NR_parts_mst_enemy mstEnemyData = Global.param.master.GetMstEnemyData(master_data.enemy_id, true);
			this.m_MovieClip.Play("s_mc_office_destroyBounty", mstEnemyData.poster_file, master_data.gold);
		}
		else if (this.m_MovieClip.IsShow())
		{
			this.m_StateMachine.Goto(new Action<bool>(this._wanted_wait), Panel_RewardOk.EFFECT_TIME);
		}
	}

	/// <summary>
	/// Loops back while entries remain. With three wanted entries, the clip plays three times
	/// before the reward modal opens.
	/// </summary>
	private void _wanted_wait(bool i_bFirst)
	{
		if (this.m_user_wanted.Length > this.m_wanted_ct)
		{
			this.m_StateMachine.Goto(new Action<bool>(this._effect_wanted), 0);
		}
		else
		{
			this.m_StateMachine.Goto(new Action<bool>(this._reward_wanted), Panel_RewardOk.EFFECT_TIME);
		}
	}

	private void _reward_wanted(bool i_bFirst)
	{
		if (!i_bFirst)
		{
			return;
		}
		this.m_MovieClip.Hide();
		bool flag = 1 < this.m_user_wanted.Length;
		if (flag)
		{
			// Both wanted modals finish in `_end` instead of calling `checkNextState`.
			this.m_scene.modalManager.Open<ModalTargetReward>(this.m_scene.m_mo_wanted_reward_multi).Args(this.m_user_wanted).Callback(delegate
			{
				this.m_StateMachine.Goto(new Action<bool>(this._end), 0);
			});
		}
		else
		{
			this.m_scene.modalManager.Open<ModalTargetReward>(this.m_scene.m_mo_wanted_reward_simple).Args(this.m_user_wanted[0]).Callback(delegate
			{
				this.m_StateMachine.Goto(new Action<bool>(this._end), 0);
			});
		}
		this.m_user_wanted = null;
	}

	private void _end(bool i_bFirst)
	{
		if (i_bFirst)
		{
			// Returns to the panel shown before this one.
			this.m_scene.panelManager.PanelChangePrev();
		}
	}
}
