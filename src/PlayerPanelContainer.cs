/*
 * Builds four player status panels from the child clips of one container clip, shows or hides them
 * as a group, and opens or closes itself based on mouse input each frame. Init must run before
 * anything else, because the visible setter and Update both use the panels and the toggle it
 * creates. Reflesh pushes the current local character list into the panels in order. The per-frame
 * Update listener unregisters itself when the container leaves the stage.
 */
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;
using pumpkin.swf;
using pumpkin.tween;
using System;
using UniLinq;
using UnityEngine;

public class PlayerPanelContainer : IMovieClipWrap
{
	public MovieClip instance { get; private set; }
	public ToggleUIWrap toggleInstance { get; private set; }
	public BadStateWrapper badState { get; private set; }
	public PlayerPanelWrapper[] playerPanels { get; private set; }

	public float timer
	{
		private get;
		set;
	}

	private System.Action closeAction;
	private System.Action openAction;

	private bool _visible;
	public bool visible
	{
		get
		{
			return _visible;
		}
		set
		{
			_visible = value;
			toggleInstance.visible = _visible;
			// The panels must already exist when this runs, which is why Init builds them before
			// its first visible = false.
			playerPanels.Do(e => e.visible = _visible);
		}
	}

	public void Init(MovieClip target, BadStateWrapper badStateWrapper, System.Action closeAction = null, System.Action openAction = null)
	{
		this.instance = target;
		toggleInstance = new ToggleUIWrap(instance);
		this.badState = badStateWrapper;

		this.closeAction = closeAction;
		this.openAction = openAction;

		playerPanels = new []
		{
			new PlayerPanelWrapper(),
			new PlayerPanelWrapper(),
			new PlayerPanelWrapper(),
			new PlayerPanelWrapper(),
		};
		playerPanels[0].Init(instance.getChildByPath<MovieClip>("m_mc_statePanel1"), badState);
		playerPanels[1].Init(instance.getChildByPath<MovieClip>("m_mc_statePanel2"), badState);
		playerPanels[2].Init(instance.getChildByPath<MovieClip>("m_mc_statePanel3"), badState);
		playerPanels[3].Init(instance.getChildByPath<MovieClip>("m_mc_statePanel4"), badState);

		visible = false;

		EventDispatcher.EventCallback removeEvent = null;
		// The lambda is declared before it is assigned so it can refer to itself and remove its
		// own REMOVED_FROM_STAGE listener along with Update.
		removeEvent = e =>
		{
			instance.removeEventListener(CEvent.ENTER_FRAME, Update);
			instance.removeEventListener(CEvent.REMOVED_FROM_STAGE, removeEvent);
		};
		instance.addEventListener(CEvent.ENTER_FRAME, Update);
		instance.addEventListener(CEvent.REMOVED_FROM_STAGE, removeEvent);

		Reflesh();
	}

	void Update(CEvent e)
	{
		if(visible)
		{
			timer = 0;
			// While the panels are shown, a left-button press that is not over 2D UI hides them
			// and then calls closeAction.
			if(!Global.usedMouseOn2D && Input.GetMouseButton(0))
			{
				visible = false;
				if(closeAction != null)
				{
					closeAction();
				}
			}
		}
		else
		{
			// While hidden, timer counts seconds of idle time. Holding the mouse button, or the
			// main UI having mouse children disabled, resets it.
			timer += Time.deltaTime;

			if(Input.GetMouseButton(0) || !Dungeon2D.instance.mainUIMovieClip.instance.mouseChildrenEnabled)
			{
				timer = 0;
			}

			// After more than 7 idle seconds, openAction is called on every frame until something
			// makes the panels visible again. This method does not show them itself.
			if(timer > 7f)
			{
				if(openAction != null)
				{
					openAction();
				}
			}
		}
		
	}

	public void Reflesh()
	{
		var chara = MLLocalCharaData.m_data;
		
		// Zip pairs characters with panels by index and stops at the shorter sequence. With 3
		// characters, panel 4 keeps whatever it showed before.
		chara.Zip(playerPanels, (data, view) => new { data, view })
			.Do(e =>
		{
			e.view.SetParam(e.data);
		});
		
	}
}
