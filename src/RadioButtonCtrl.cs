/*
 * Groups buttons so that a click stores the clicked button's name in select, marks the button or
 * buttons with that name as selected and all others as not, then passes the click on to one shared
 * callback. Buttons are matched only by name; the overloads that take a MovieClip create the
 * wrapper in radio mode and give it the name passed in.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pumpkin.events;

public class RadioButtonCtrl {

	public List<ButtonUIWrap> list { get { return m_list; } }
	public string select {
		get { return m_select; }
		// Assigning select refreshes every button at once, but the click callback does not fire
		// for it.
		set { m_select = value; updateButton(); }
	}
	
	private Action<ButtonUIWrap, CEvent> action;
	private List<ButtonUIWrap> m_list = new List<ButtonUIWrap>();
	private string m_select = string.Empty;
	
	public void OnClickEvent( Action action ) {
		OnClickEvent( (_b,_e) => { action(); } );
	}
	public void OnClickEvent( Action<ButtonUIWrap> action ) {
		OnClickEvent( (_b,_e) => { action(_b); } );
	}
	public void OnClickEvent( Action<ButtonUIWrap, CEvent> action ) {
		this.action = action;
	}

	/// <summary>
	/// The button's name must already be set, because selection compares against it.
	/// </summary>
	public void AddButton( ButtonUIWrap button ) {
		button.radio = true;
		button.OnClickEvent( (_b,_e) => {
			select = _b.name;
			if (action != null) { action(_b, _e); }
		});
		m_list.Add( button );
	}
	
	public ButtonUIWrap AddButton( pumpkin.display.MovieClip mc, string name ) {
		ButtonUIWrap button = new ButtonUIWrap();
		button.Init(mc, true);
		button.OnClickEvent( (_b,_e) => {
			select = _b.name;
			if (action != null) { action(_b, _e); }
		});
		button.name = name;
		m_list.Add( button );
		return button;
	}
	
	public ToggleButtonUIWrap AddToggleButton( pumpkin.display.MovieClip mc, string name ) {
		ToggleButtonUIWrap button = new ToggleButtonUIWrap();
		button.Init(mc, true);
		button.OnClickEvent( (_b,_e) => {
			select = _b.name;
			if (action != null) { action(_b, _e); }
		});
		button.name = name;
		m_list.Add( button );
		return button;
	}

	public void Reset() {
		m_select = string.Empty;
		updateButton();
	}
	public ButtonUIWrap SelectButton() {
		foreach (ButtonUIWrap button in m_list) {
			// The first button whose name matches is returned; if several buttons share a name,
			// all of them are marked selected, but only the first is returned here.
			if (button.name == m_select) { return button; }
		}
		return null;
	}
	private void updateButton() {
		foreach (ButtonUIWrap button in m_list) {
			button.select = ( button.name == m_select );
		}
	}
}
