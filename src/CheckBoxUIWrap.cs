/*
 * Wraps a SWF MovieClip as a checkbox: each click flips the stored state, shows the matching on or
 * off frame and then calls the stored action, which can read the new state through GetCheckState.
 * Hover and press do nothing, and unlike the button wrapper, clicks are not checked against the
 * tutorial manager.
 */
using pumpkin.swf;
using pumpkin.display;
using pumpkin.events;
using System;

//	CheckBoxUIラッパ
public class CheckBoxUIWrap : ButtonUIWrapBase
{
	protected const string OFF = "off";
	protected const string ON = "on";
	protected const string RELEASE = "release";
	protected const string DISABLE = "disable";

	bool m_bChecked;

	public System.Action<CheckBoxUIWrap,CEvent> action { get; private set; }

	public void Init (MovieClip target)
	{
		base.Init (target);
		m_bChecked = false;
		instance.gotoAndStop(OFF);
	}

	public void OnClickEvent(System.Action action)
	{
		OnClickEvent((b,e)=>{
			action();
		});
	}
	
	public void OnClickEvent(System.Action<CheckBoxUIWrap> action)
	{
		OnClickEvent((b,e)=>{
			action(b);
		});
	}
	
	/// <summary>
	/// Only one action is kept, and each overload replaces it.
	/// </summary>
	public void OnClickEvent(System.Action<CheckBoxUIWrap,CEvent> action)
	{
		this.action = action;
	}
	public bool GetCheckState()
	{
		return m_bChecked;
	}

	#region Event
	protected override void Enter(CEvent e)
	{
	}
	protected override void Leave(CEvent e)
	{
	}
	protected override void Up(CEvent e)
	{
	}
	protected override void Down(CEvent e)
	{
	}
	protected override void Click(CEvent e)
	{
		if (m_bChecked) {
			instance.gotoAndStop(OFF);
			m_bChecked = false;
		} else {
			instance.gotoAndStop(ON);
			m_bChecked = true;
		}

		if(action != null) {
			action(this,e);
		}
	}
	#endregion
}
