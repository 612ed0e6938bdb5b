/*
 * Wraps the main screen's Flash movie clip for dungeon and map screens. MainUIMovieClip.Init finds
 * the header and footer by name, trying dungeon names before map names. It then builds wrappers
 * for the encounter gauge, the warning, and the dog, pause and command buttons, and routes their
 * clicks to the modal manager. DungeonCommand wraps the group of command buttons.
 * FooterPartsVisibleConnector decides which footer parts show, using shared static flags, and the
 * menu open and close buttons call into it. MapMainMovieClip adds four scroll arrows and creates
 * that connector after the base Init.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using pumpkin.tweener;

public class MainUIMovieClip : IMovieClipWrap
{
	protected MovieClip mc_header;
	protected EncountGaugeWrapper m_mc_encountGaugeWrap;
	protected MovieClip m_mc_warning;
	protected ButtonUIWrap m_bt_dogSystem;
	
	protected MovieClip mc_footer;
	protected DungeonCommand m_mc_dungeon_command;
	protected ButtonUIWrap m_bt_commandOpen;
	protected ButtonUIWrap m_bt_commandClose;
	protected ButtonUIWrap m_bt_pause;
	
	protected ToggleUIWrap m_bt_commandOpen_toggle;
	protected ToggleUIWrap m_bt_commandClose_toggle;
	protected ToggleUIWrap m_bt_pause_toggle;

	public MovieClip instance { get; private set; }
	public EncountGaugeWrapper encountGauge{  get { return m_mc_encountGaugeWrap; } }
	public MovieClip warning{ get { return m_mc_warning; } }
	public ButtonUIWrap dogSystem { get { return m_bt_dogSystem; } }

	protected MainUIMovieClip.Type type;
	public enum Type
	{
		Dungeon,
		Map,
	}

	protected FooterPartsVisibleConnector footerManager;

	/// <summary>
	/// Init must run before any other member is used, and the movie clip must contain either the
	/// dungeon pair or the map pair of header and footer.
	/// </summary>
	public void Init(MovieClip mc, MainUIMovieClip.Type type)
	{
		instance = mc;
		this.type = type;
		
		mc_header = instance.getChildByName<MovieClip>("m_mc_dungeon_header");
		mc_footer = instance.getChildByName<MovieClip>("m_mc_dungeon_footer");
		if (mc_header == null)
			mc_header = instance.getChildByName<MovieClip>("m_mc_map_header");
		if (mc_footer == null)
			mc_footer = instance.getChildByName<MovieClip>("m_mc_map_footer");

		UniSwf.FitHeaderMovieClip(mc_header);
		UniSwf.FitFooterMovieClip(mc_footer);

		m_mc_encountGaugeWrap = new EncountGaugeWrapper ();
		m_mc_encountGaugeWrap.Init(mc_header.getChildByPath<MovieClip>("m_mc_encountGauge"));
		
		m_mc_warning = mc_header.getChildByPath<MovieClip>("m_mc_warning");
		m_bt_dogSystem = new ButtonUIWrap();
		m_bt_dogSystem.Init(mc_header.getChildByPath<MovieClip>("m_bt_dogSystem"));
		// Because CanDogSystem returns true, this call leaves the dog button enabled at full
		// alpha.
		SetDogSystemEnable(true);

		m_mc_warning.visible = false;

		m_bt_dogSystem.OnClickEvent(() =>
		                            {
			Main2DBase.baseInstance.baseModalManager.OpenDogSystemModal(true);
		});
		
		m_mc_dungeon_command = new DungeonCommand();
		m_mc_dungeon_command.Init(mc_footer.getChildByPath<MovieClip>("m_mc_dungeon_command"));
		
		m_bt_pause_toggle = new ToggleUIWrap ( mc_footer.getChildByPath<MovieClip>("m_bt_pause"));
		m_bt_commandOpen_toggle = new ToggleUIWrap ( mc_footer.getChildByPath<MovieClip>("m_bt_commandOpen"));
		m_bt_commandClose_toggle = new ToggleUIWrap ( mc_footer.getChildByPath<MovieClip>("m_bt_commandClose"));
		
		m_bt_pause = new ButtonUIWrap();
		m_bt_pause.Init(m_bt_pause_toggle.instance.getChildByPath<MovieClip>("m_bt_PauseButton"));

		m_bt_commandOpen = new ButtonUIWrap();
		m_bt_commandOpen.Init(m_bt_commandOpen_toggle.instance.getChildByPath<MovieClip>("m_bt_CommandButton"));

		m_bt_commandClose = new ButtonUIWrap();
		m_bt_commandClose.Init(m_bt_commandClose_toggle.instance.getChildByPath<MovieClip>("m_bt_CloseButton"));
		
		// The modal manager is fetched once here and captured by the click handlers below.
		CommonModalManager commandModalManager = Main2DBase.baseInstance.baseModalManager;
		
		m_bt_pause.OnClickEvent(() =>
		                        {
			commandModalManager.OpenPauseModal();
		});

		// footerManager is read when the button is clicked, not now, so a subclass can create it
		// after base.Init, as MapMainMovieClip does.
		m_bt_commandOpen.OnClickEvent(() => {
			footerManager.OpenMenu();
		});

		m_bt_commandClose.OnClickEvent(() => {
			footerManager.CloseMenu();
		});

		m_mc_dungeon_command.m_bt_status.OnClickEvent(() =>
	    {
			commandModalManager.OpenStatusPanel();
		});
		
		m_mc_dungeon_command.m_bt_item.OnClickEvent(() =>
	    {
			commandModalManager.OpenUseItemModal();
		});
		
		m_mc_dungeon_command.m_bt_skill.OnClickEvent(() =>
	    {
			commandModalManager.OpenUseSkillModal();
		});
		
		m_mc_dungeon_command.m_bt_quest.OnClickEvent(() =>
	    {
			commandModalManager.OpenDungeonQuestOrderModal();
		});
		
		m_mc_dungeon_command.m_bt_gettingOnOff.OnClickEvent(() =>
	    {
			commandModalManager.OpenDungeonGetOnOff();
		});
    }

	private bool CanDogSystem()
	{
		return true;
	}
	/// <summary>
	/// This does nothing before Init. When the feature is allowed, a disabled button stays visible
	/// at 0.5 alpha rather than being hidden.
	/// </summary>
	public void SetDogSystemEnable(bool enable)
	{
		if (m_bt_dogSystem == null)
			return;

		if (!CanDogSystem())
		{
			m_bt_dogSystem.enable = false;
			m_bt_dogSystem.instance.alpha = 0;
		}
		else
		{
			m_bt_dogSystem.enable = enable;

			m_bt_dogSystem.instance.alpha = m_bt_dogSystem.enable ? 1.0f : 0.5f;
		}
	}
}

public class DungeonCommand : IMovieClipWrap
{
	public MovieClip instance { get; private set; }
	public ToggleUIWrap toggleInstance { get; private set; }
	public ButtonUIWrap m_bt_status { get; private set; }
	public ButtonUIWrap m_bt_item { get; private set; }
	public ButtonUIWrap m_bt_skill { get; private set; }
	public ButtonUIWrap m_bt_quest { get; private set; }
	public ButtonUIWrap m_bt_gettingOnOff { get; private set; }

	/// <summary>
	/// All five buttons sit under the m_mc_commandButton child, and toggleInstance wraps the whole
	/// clip so the connector can show or fade the group.
	/// </summary>
	public void Init(MovieClip target)
	{
		this.instance = target;
		toggleInstance = new ToggleUIWrap(target);
		m_bt_status = new ButtonUIWrap();
		m_bt_status.Init(instance.getChildByPath<MovieClip>("m_mc_commandButton/m_bt_status"));
		m_bt_item = new ButtonUIWrap();
		m_bt_item.Init(instance.getChildByPath<MovieClip>("m_mc_commandButton/m_bt_item"));
		m_bt_skill = new ButtonUIWrap();
		m_bt_skill.Init(instance.getChildByPath<MovieClip>("m_mc_commandButton/m_bt_skill"));
		m_bt_quest = new ButtonUIWrap();
		m_bt_quest.Init(instance.getChildByPath<MovieClip>("m_mc_commandButton/m_bt_quest"));
		m_bt_gettingOnOff = new ButtonUIWrap();
		m_bt_gettingOnOff.Init(instance.getChildByPath<MovieClip>("m_mc_commandButton/m_bt_gettingOnOff"));

		// This turns off the first child's own mouse input; the child is chosen by index, so
		// changing the clip's child order changes which part is affected.
		instance.getChildAt<MovieClip>(0).mouseEnabled = false;
	}
}

public class FooterPartsVisibleConnector
{
	private PlayerPanelContainer m_mc_statePanel;
	private ToggleUIWrap m_mc_dungeon_command;
	private RaderWrapper m_mc_rader;
	private ToggleButtonUIWrap m_mc_raderButton;
	private ToggleUIWrap m_mc_raderButton_toggle;

	private ToggleUIWrap m_bt_pause_toggle;
	private ToggleUIWrap m_bt_commandOpen_toggle;
	private ToggleUIWrap m_bt_commandClose_toggle;
	/// <summary>
	/// These flags are static, so every connector shares them and they outlive it. Init resets only
	/// isPlayerState, so an open command menu carries over to the next connector.
	/// </summary>
	private static bool isOpenCommand;
	private static bool isPlayerState;
	private static bool isRaderVisible=true;
	/// <summary>
	/// This is true while the command group fades, and OpenMenu and CloseMenu do nothing until the
	/// tween completes.
	/// </summary>
	private bool isTweenPlayerPanel{get;set;}

	public FooterPartsVisibleConnector()
	{
	}

	/// <summary>
	/// The player panel, radar and radar button may be null and are then skipped; the command,
	/// pause, open and close toggles must be non-null. Because Init resets isPlayerState,
	/// RefleshPlayerState starts the fade-in, so menu clicks during its 0.3 seconds are ignored.
	/// </summary>
	public void Init(PlayerPanelContainer m_mc_statePanel, ToggleUIWrap m_mc_dungeon_command, RaderWrapper m_mc_rader, ToggleButtonUIWrap m_mc_raderButton, ToggleUIWrap m_bt_pause_toggle, ToggleUIWrap m_bt_commandOpen_toggle, ToggleUIWrap m_bt_commandClose_toggle)
	{
		isPlayerState=false;
		this.m_mc_statePanel = m_mc_statePanel;
		this.m_mc_dungeon_command = m_mc_dungeon_command;
		this.m_mc_rader = m_mc_rader;
		this.m_mc_raderButton = m_mc_raderButton;
		this.m_mc_raderButton_toggle = m_mc_raderButton != null ? new ToggleUIWrap(m_mc_raderButton.instance) : null;
		this.m_bt_pause_toggle = m_bt_pause_toggle;
		this.m_bt_commandOpen_toggle = m_bt_commandOpen_toggle;
		this.m_bt_commandClose_toggle = m_bt_commandClose_toggle;

		if(this.m_mc_raderButton != null){
			this.m_mc_raderButton.OnClickEvent(() =>
			{
				isRaderVisible = !isRaderVisible;
				RefleshRader();
			});
			// The radar button's toggle state is the inverse of radar visibility.
			this.m_mc_raderButton.toggle = !isRaderVisible;
		}
		RefleshPlayerState();
		RefleshCommand();
		RefleshCommon();
		RefleshRader();
	}

	public void OpenMenu(){
		if (isTweenPlayerPanel)
		{
			return;
		}
		isOpenCommand = true;
		RefleshCommand();
		RefleshCommon();
	}

	public void CloseMenu(){
		if (isTweenPlayerPanel)
		{
			return;
		}
		isOpenCommand = false;
		RefleshCommand();
		RefleshCommon();
	}

	/// <summary>
	/// Unlike the menu methods, player panel changes are not blocked while a fade runs.
	/// </summary>
	public void OpenPlayerPanel(){
		isPlayerState = true;
		RefleshPlayerState();
		RefleshCommon();
	}

	public void ClosePlayerPanel(){
		isPlayerState = false;
		RefleshPlayerState();
		RefleshCommon();
	}

	private void RefleshRader()
	{
		// The radar shows only if its button has not hidden it and either the menu is closed or
		// the player panel is open; for example, an open menu with the panel closed hides it.
		if(m_mc_rader != null)
			m_mc_rader.visible = isRaderVisible && (!isOpenCommand || isPlayerState);
	}

	private void RefleshCommand(){
		m_mc_dungeon_command.visible = isOpenCommand;
		if(m_mc_raderButton_toggle != null)
			m_mc_raderButton_toggle.visible = !isOpenCommand;
		RefleshRader();
		// The radar button moves to the top of its siblings while the menu is closed and to index
		// 0 while it is open, so the open menu draws over it.
		if(m_mc_raderButton != null)
			m_mc_raderButton.instance.parent.setChildIndex(m_mc_raderButton.instance, !isOpenCommand ? m_mc_raderButton.instance.parent.numChildren-1 : 0);
	}
	private void RefleshPlayerState(){
		if(m_mc_statePanel != null)
			m_mc_statePanel.visible = isPlayerState;
		if(m_mc_raderButton_toggle != null)
			m_mc_raderButton_toggle.visible = !isPlayerState;
		RefleshRader();
		// Every call starts one fade. An open panel fades the command group out and cuts its input
		// at the start; a closed panel fades it in and restores input and the radar button only at
		// the end.
		if(isPlayerState)
			HideCommand();
		else
			ShowCommand();
	}
	private void RefleshCommon(){
		// Pause shows when the menu is closed or the player panel is open, and exactly one of the
		// open and close buttons is visible.
		m_bt_pause_toggle.visible = !isOpenCommand || isPlayerState;
		m_bt_commandOpen_toggle.visible = !isOpenCommand;
		m_bt_commandClose_toggle.visible = isOpenCommand;
	}

	// プレイヤーパネルの開閉に合わせて、スタットウィンドウのアルファ値を調整する
	private void HideCommand()
	{
		isTweenPlayerPanel = true;
		m_mc_dungeon_command.instance.addTween(new object[]{"alpha", 0, "time", 0.3f, "transition", "easeOutCubic"}).OnStart(() =>
		                 {
			m_mc_dungeon_command.instance.mouseChildrenEnabled = false;
			m_mc_dungeon_command.instance.mouseEnabled = false;
		}).OnComplete(() =>
		              {
			isTweenPlayerPanel = false;
		});
	}
	private void ShowCommand()
	{
		isTweenPlayerPanel = true;
		m_mc_dungeon_command.instance.addTween(new object[]{"alpha", 1, "time", 0.3f, "transition", "easeOutCubic"}).OnComplete(() =>
		                       {
			isTweenPlayerPanel = false;
			m_mc_dungeon_command.instance.mouseChildrenEnabled = true;
			m_mc_dungeon_command.instance.mouseEnabled = true;
			if(m_mc_raderButton != null)
				m_mc_raderButton.enable = true;
		});
	}

}

public class MapMainMovieClip : MainUIMovieClip
{
	/// <summary>
	/// Each arrow shows only when both its own flag and allVisible are true, and the flags keep
	/// their values while hidden.
	/// </summary>
	public class ArrowContainer : IEnumerable, IEnumerable<ToggleUIWrap>
	{
		private ToggleUIWrap toggle_up;
		private ToggleUIWrap toggle_down;
		private ToggleUIWrap toggle_left;
		private ToggleUIWrap toggle_right;

		private bool _up = true;
		private bool _down = true;
		private bool _left = true;
		private bool _right = true;

		public ArrowContainer(ToggleUIWrap up, ToggleUIWrap down, ToggleUIWrap left, ToggleUIWrap right)
		{
			toggle_up = up;
			toggle_down = down;
			toggle_left = left;
			toggle_right = right;

			// All four arrows start visible. The chained assignment sets all to false on the first
			// mouse line and keeps it false, so none of the arrows takes mouse input.
			bool all = true;
			toggle_up.visible = all;
			toggle_down.visible = all;
			toggle_left.visible = all;
			toggle_right.visible = all;
			MovieClip mc;
			mc = toggle_up.instance; mc.mouseEnabled = all = false;
			mc = toggle_down.instance; mc.mouseEnabled = all = all;
			mc = toggle_left.instance; mc.mouseEnabled = all = all;
			mc = toggle_right.instance; mc.mouseEnabled = all;
		}

		#region IEnumerable
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#region GetEnumerator (IEnumerable)
		/// <summary>
		/// This yields the arrows in the fixed order up, down, left, right.
		/// </summary>
		public IEnumerator<ToggleUIWrap> GetEnumerator()
		{
			yield return toggle_up;
			yield return toggle_down;
			yield return toggle_left;
			yield return toggle_right;
		}
		#endregion
		#endregion

		#region visible
		public bool upVisible
		{
			get { return _up; }
			set
			{
				_up = value;
				// With allVisible false, setting upVisible to true keeps the arrow hidden but
				// stores true, so the arrow reappears when allVisible is set back to true.
				toggle_up.visible = this._all && _up;
			}
		}

		public bool downVisible
		{
			get { return _down; }
			set
			{
				_down = value;
				toggle_down.visible = this._all && _down;
			}
		}

		public bool leftVisible
		{
			get { return _left; }
			set
			{
				_left = value;
				toggle_left.visible = this._all && _left;
			}
		}

		public bool rightVisible
		{
			get { return _right; }
			set
			{
				_right = value;
				toggle_right.visible = this._all && _right;
			}
		}

		private bool _all = true;
		public bool allVisible
		{
			get { return _all; }
			set
			{
				_all = value;
				// Assigning each flag to itself runs its setter again, so the new _all takes
				// effect.
				this.upVisible = this.upVisible;
				this.downVisible = this.downVisible;
				this.leftVisible = this.leftVisible;
				this.rightVisible = this.rightVisible;
			}
		}
		#endregion
	}

	public ArrowContainer arrows { get; private set; }

	public void Init(MovieClip mc)
	{
		base.Init(mc, Type.Map);

		// The up arrow comes from the header and the down arrow from the footer, while left and
		// right come from the root clip.
		this.arrows = new ArrowContainer(
			new ToggleUIWrap(mc_header.getChildByPath<MovieClip>("m_mc_map_scrollGuide_up")),
			new ToggleUIWrap(mc_footer.getChildByPath<MovieClip>("m_mc_map_scrollGuid_down")),
			new ToggleUIWrap(instance.getChildByPath<MovieClip>("m_mc_map_scrollGuide_left")),
			new ToggleUIWrap(instance.getChildByPath<MovieClip>("m_mc_map_scrollGuide_right"))
			);

		// Moving each arrow to index 0 of its parent draws it behind its siblings.
		foreach (var item in arrows)
		{
			var parent = item.instance.parent;
			parent.removeChild(item.instance);
			parent.addChildAt(item.instance, 0);
		}

		// 表示状況変更CONNECTOR
		footerManager = new FooterPartsVisibleConnector();
		// The map screen passes null for the player panel, radar and radar button, so the
		// connector drives only the command group and the footer buttons.
		footerManager.Init(null, this.m_mc_dungeon_command.toggleInstance, null, null, this.m_bt_pause_toggle, this.m_bt_commandOpen_toggle, m_bt_commandClose_toggle);
	}



}
