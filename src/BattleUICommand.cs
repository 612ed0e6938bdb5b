/*
 * Drives a battle command wheel built from MovieClips. Create binds four command buttons and two
 * attack buttons, one for the human form and one for the tank form, and tags each with a command
 * name. Every click goes through onClick to the one action set by OnClickEvent. Hovering an attack
 * button starts a timer, and if it finishes before the pointer leaves or the button is released,
 * the auto callback runs. Create must run before Open, Close, SetEnable, ChangeAttackButton or
 * setting Auto, since they all use the clips it fetches.
 */
using System;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

public class BattleUICommand
{
	/// <summary>
	/// Seconds an attack button must stay hovered before onEnter's tween completes and auto battle
	/// is requested.
	/// </summary>
	public const float AUTO_TIME = 1f;

	/// <summary>
	/// These values are copied into each button's name in Create so the click handler can tell
	/// commands apart; both attack buttons get CMD_ATTACK.
	/// </summary>
	public const string CMD_ATTACK = "attack";
	public const string CMD_SKILL = "skill";
	public const string CMD_GUARD = "guard";
	public const string CMD_ITEM = "item";
	public const string CMD_RUN = "run";

	/// <summary>
	/// Timeline labels on the attack clip; HtoT and TtoH are the transition animations between the
	/// human and tank forms.
	/// </summary>
	private const string LB_HUMAN = "human";
	private const string LB_TANK = "tank";
	private const string LB_HUMAN_TO_TANK = "HtoT";
	private const string LB_TANK_TO_HUMAN = "TtoH";

	private MovieClip	m_target;
	private MovieClip	m_mc_attack;
	public BattleCommandButton	m_button_human;
	public BattleCommandButton	m_button_tank;
	private MovieClip	m_mc_set;
	public ButtonUIWrap[]	m_button_list;
	private MovieClip m_mc_bg;

	private bool m_auto = false;

	private Action<ButtonUIWrap>	m_action;
	private Action	m_auto_action;

	public bool Auto {
		get { return this.m_auto;}
		// Once the wheel sits on its "end" label, the value is still stored but no animation plays
		// and no button changes; otherwise the four command buttons are disabled while auto is on,
		// and the attack buttons are left as they are.
		set { this.m_auto = value;
			  if (this.m_target.currentLabel != "end")
			  {
				this.m_target.gotoAndPlay(this.m_auto ? "auto_on" : "auto_end");
				foreach (var button in this.m_button_list)
				{
					button.enable = !this.m_auto;
				}
			  }
		}
	}

	public void OnClickEvent(Action<ButtonUIWrap> action)
	{
		m_action = action;
	}

	public void OnAutoEvent(Action auto_action)
	{
		m_auto_action = auto_action;
	}

	public void Create(MovieClip mc)
	{
		m_target = mc.getChildByPath<MovieClip>("m_mc_battle_footer/m_mc_commandWheel");

		var tx = mc.getChildByPath<MovieClip>("m_mc_battle_footer/tx_guide_autoBattle");
		if (tx != null)
		{
			tx.visible = false;
		}

		m_mc_set = m_target.getChildByPath<MovieClip>("m_bt_set");

		// Each row pairs a child clip path under the set clip with the command name given to that
		// button.
		var pairs = new string[,] {
			{ "m_bt_battleSkill", CMD_SKILL },
			{ "m_bt_battleGuard", CMD_GUARD },
			{ "m_bt_battleItem", CMD_ITEM },
			{ "m_bt_battleRun", CMD_RUN },
		};
		m_button_list = new ButtonUIWrap[pairs.GetLength(0)];
		for (int i = 0; i < pairs.GetLength(0); i++) {
			var button = new ButtonUIWrap();
			button.Init(m_mc_set.getChildByPath<MovieClip>(pairs[i, 0]), false);
			button.OnClickEvent(onClick);
			button.name = pairs[i, 1];
			m_button_list[i] = button;
		}

		// attack
		m_target.gotoAndStop(m_target.totalFrames);

		m_mc_attack = m_target.getChildByPath<MovieClip>("m_bt_battleAttack");

		m_button_human = new BattleCommandButton();
		// Both attack buttons also get enter and leave hooks, which start and cancel the hover
		// timer in onEnter and onLeave.
		m_button_human.Init(m_mc_attack.getChildByPath<MovieClip>("btAttackH"));
		m_button_human.OnClickEvent(onClick);
		m_button_human.OnEnterEvent(onEnter);
		m_button_human.OnLeaveEvent(onLeave);
		m_button_human.name = CMD_ATTACK;

		m_button_tank = new BattleCommandButton();
		m_button_tank.Init(m_mc_attack.getChildByPath<MovieClip>("btAttackT"));
		m_button_tank.OnClickEvent(onClick);
		m_button_tank.OnEnterEvent(onEnter);
		m_button_tank.OnLeaveEvent(onLeave);
		m_button_tank.name = CMD_ATTACK;

		// bg
		m_mc_bg = mc.getChildByPath<MovieClip>("m_mc_battle_footer/m_mc_panelBack");
		m_mc_bg.gotoAndStop(m_mc_bg.totalFrames);

		// enalbe
		this.SetEnable(false);
	}

	public void Open()
	{
		m_target.gotoAndPlay("start");
		m_mc_bg.gotoAndPlay("start");
	}

	public void Close()
	{
		m_target.gotoAndPlay("end");
		m_mc_bg.gotoAndPlay("end");
	}

	public void SetEnable(bool f)
	{
		m_mc_attack.mouseEnabled = f;
		// Disabling greys both clips and blocks their mouse input; this is separate from the
		// per-button enable flags that Auto toggles.
		m_mc_attack.colorTransform = f ? Color.white : Color.gray;
		m_mc_set.mouseEnabled = f;
		m_mc_set.colorTransform = f ? Color.white : Color.gray;
	}

	/// <summary>
	/// Returns true only when a transition animation was started. For example, is_tank true, anim
	/// true and current label "human" plays HtoT and returns true; if the label is already "tank",
	/// or anim is false, it jumps straight to the "tank" frame and returns false.
	/// </summary>
	public bool ChangeAttackButton(bool is_tank, bool anim)
	{
		if (anim)
		{
			if (is_tank)
			{
				if (LB_HUMAN == m_mc_attack.currentLabel || LB_TANK_TO_HUMAN == m_mc_attack.currentLabel)
				{
					m_mc_attack.gotoAndPlay(LB_HUMAN_TO_TANK);;
					return true;
				}
			}
			else
			{
				if (LB_TANK == m_mc_attack.currentLabel || LB_HUMAN_TO_TANK == m_mc_attack.currentLabel)
				{
					m_mc_attack.gotoAndPlay(LB_TANK_TO_HUMAN);
					return true;
				}
			}
		}

		m_mc_attack.gotoAndStop(is_tank ? LB_TANK : LB_HUMAN);
		return false;
	}

	private void onClick(ButtonUIWrap button)
	{
		if (m_action != null)
		{
			m_action(button);
		}

	}

	private void onEnter(ButtonUIWrap button)
	{
		float time = AUTO_TIME;
		// The tween carries only a time, so it acts as a one-second timer that onLeave can cancel.
		button.instance
			  .addTween(new object[] { "time", time })
			  .OnComplete(() => {

			// チュートリアルの時はオート戦闘に入らない
			if (MLTutorialManager.IsTutorial())
			{
				// In a tutorial, a completed hover does nothing unless Battle_EnableAuto is set;
				// outside a tutorial it always sets the flag and notifies.
				if (!TQ_MainControl.Battle_EnableAuto)
				{
					return;
				}
			}
			TQ_MainControl.Battle_3_22_Done = true;

			// 通知
			if (m_auto_action != null)
			{
				m_auto_action();
			}
		})
		;
	}

	private void onLeave(ButtonUIWrap button)
	{
		// Removing the tween before it completes stops the auto request.
		button.instance.removeTweens();
	}

	/// <summary>
	/// Attack button that adds enter and leave callbacks; Up also fires the leave callback, so
	/// releasing a press cancels the hover timer as well.
	/// </summary>
	public class BattleCommandButton : ButtonUIWrap
	{
		public System.Action<BattleCommandButton, CEvent> enter { get; private set; }
		public System.Action<BattleCommandButton, CEvent> leave { get; private set; }

		/// <summary>
		/// Both the shorter overloads wrap the callback into the two-argument form; only one
		/// callback is held, so registering again replaces it.
		/// </summary>
		public void OnEnterEvent(Action enter)
		{
			this.OnEnterEvent((b, e) => { enter(); });
		}

		public void OnEnterEvent(Action<BattleCommandButton> enter)
		{
			this.OnEnterEvent((b, e) => { enter(b); });
		}

		public void OnEnterEvent(Action<BattleCommandButton, CEvent> enter)
		{
			this.enter = enter;
		}

		public void OnLeaveEvent(Action leave)
		{
			this.OnLeaveEvent((b, e) => { leave(); });
		}

		public void OnLeaveEvent(Action<BattleCommandButton> leave)
		{
			this.OnLeaveEvent((b, e) => { leave(b); });
		}

		public void OnLeaveEvent(Action<BattleCommandButton, CEvent> leave)
		{
			this.leave = leave;
		}

		public void Init(MovieClip target)
		{
			this.Init(target, false);
		}

		protected override void Enter(CEvent e)
		{
			base.Enter(e);

			if (this.enter != null)
			{
				this.enter(this, e);
			}
		}

		protected override void Leave(CEvent e)
		{
			base.Leave(e);

			if (this.leave != null)
			{
				this.leave(this, e);
			}
		}

		protected override void Up(CEvent e)
		{
			base.Up(e);
			
			if (this.leave != null)
			{
				this.leave(this, e);
			}
		}
	}
}
