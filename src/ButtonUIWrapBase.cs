/*
 * Base for SWF button wrappers. Init stores the clip, turns on button mode and routes its click,
 * press, release, enter and leave events to overridable handlers. It also names the wrapper after
 * the clip plus the suffix.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.events;

public abstract class ButtonUIWrapBase : IMovieClipWrap
{
	public MovieClip instance { get; protected set; }
	public string name { get; set; }
	public const string SUFFIX = "_wrap";

	public void Init (MovieClip target)
	{
		instance = target;
		instance.buttonMode = true;
		instance.addEventListener (MouseEvent.CLICK, Click);
		instance.addEventListener (MouseEvent.MOUSE_DOWN, Down);
		instance.addEventListener (MouseEvent.MOUSE_UP, Up);
		instance.addEventListener (MouseEvent.MOUSE_ENTER, Enter);
		instance.addEventListener (MouseEvent.MOUSE_LEAVE, Leave);
		this.name = instance.name + SUFFIX;
		
		// Stageから削除されたら、リスナを削除しておく
		EventDispatcher.EventCallback removeEvent = null;	// 変数宣言と初期化化を分けておく
		// The variable is declared before it is assigned so the lambda can remove itself. Once the
		// clip leaves the stage, every listener added here is gone, and Init must be called again
		// for the clip to respond to input.
		removeEvent = (CEvent e)=>{
			instance.removeEventListener (MouseEvent.CLICK, Click);
			instance.removeEventListener (MouseEvent.MOUSE_DOWN, Down);
			instance.removeEventListener (MouseEvent.MOUSE_UP, Up);
			instance.removeEventListener (MouseEvent.MOUSE_ENTER, Enter);
			instance.removeEventListener (MouseEvent.MOUSE_LEAVE, Leave);
			instance.removeEventListener (CEvent.REMOVED_FROM_STAGE, removeEvent);
		};
		instance.addEventListener (CEvent.REMOVED_FROM_STAGE, removeEvent);
	}
	protected virtual void Enter(CEvent e)
	{
	}
	
	protected virtual void Leave(CEvent e)
	{
	}
	
	protected virtual void Up(CEvent e)
	{
	}
	
	protected virtual void Down(CEvent e)
	{
	}
	
	protected virtual void Click(CEvent e)
	{
	}
}
