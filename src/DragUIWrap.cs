/*
 * Wraps a MovieClip so that pressing it starts a drag limited to rect, calls dragAction once per
 * frame while the drag lasts, and ends the drag on any mouse-up on the stage. The inherited press
 * handler Down starts the drag, sets drag, fires startAction, listens for MOUSE_UP on the stage
 * and puts a clear, stage-sized sprite at the bottom of the stage; UpEvent undoes each of these
 * steps. Init has to run first, because it hooks Update to ENTER_FRAME and sets the default
 * bounds.
 */
using UnityEngine;
using System;
using pumpkin.events;
using pumpkin.display;

public class DragUIWrap : ButtonUIWrapBase {

	public Rect rect { get; set; }
	public bool drag { get; private set; }

	public Action<DragUIWrap, CEvent> dragAction { get; private set; }
	public Action<DragUIWrap, CEvent> startAction { get; private set; }
	public Action<DragUIWrap, CEvent> endAction { get; private set; }
    private pumpkin.display.Sprite stopOnStageUpSprite = null;
	
	public void Init( MovieClip target ) {
		base.Init( target );
		
		EventDispatcher.EventCallback removeEvent = null;
		// The variable is declared before it is assigned so that the lambda can unregister itself;
		// when the clip leaves the stage, both it and Update are removed, so Update stops running
		// for a clip that is off stage.
		removeEvent = ( e ) => {
			instance.removeEventListener( CEvent.ENTER_FRAME, Update );
			instance.removeEventListener( CEvent.REMOVED_FROM_STAGE, removeEvent );
		};
		instance.addEventListener( CEvent.ENTER_FRAME, Update );
		instance.addEventListener( CEvent.REMOVED_FROM_STAGE, removeEvent );

		// The default bounds form a 20000 by 20000 area centred on the origin; assign rect before
		// a press to confine the drag.
		rect = new Rect( -10000, -10000, 20000, 20000 );
	}

	public void SetDragEvent( Action action ) {
		SetDragEvent( (_b,_e) => { action(); } );
	}
	public void SetDragEvent( Action<DragUIWrap> action ) {
		SetDragEvent( (_b,_e) => { action(_b); } );
	}
	public void SetDragEvent( Action<DragUIWrap,CEvent> action ) {
		dragAction = action;
	}
	public void SetStartEvent( Action action ) {
		SetStartEvent( (_b,_e) => { action(); } );
	}
	public void SetStartEvent( Action<DragUIWrap> action ) {
		SetStartEvent( (_b,_e) => { action(_b); } );
	}
	public void SetStartEvent( Action<DragUIWrap,CEvent> action ) {
		startAction = action;
	}
	public void SetEndEvent( Action action ) {
		SetEndEvent( (_b,_e) => { action(); } );
	}
	public void SetEndEvent( Action<DragUIWrap> action ) {
		SetEndEvent( (_b,_e) => { action(_b); } );
	}
	public void SetEndEvent( Action<DragUIWrap,CEvent> action ) {
		endAction = action;
	}

	protected void Update(CEvent e) {
		// The drag flag is true only between Down and UpEvent, so dragAction runs once per frame
		// just while the clip is being dragged.
		if (drag) {
			if (dragAction != null) { dragAction(this,e); }
		}
	}

	protected override void Down(CEvent e) {
		instance.startDrag(false, rect);
		drag = true;
		if (startAction != null) { startAction(this,e); }
        // The listener sits on the stage rather than on the clip, so the release is caught even
        // when the pointer has left the clip during the drag.
        UniSwf.instance.stage.addEventListener(MouseEvent.MOUSE_UP, UpEvent);

        Stage stage = UniSwf.instance.stage;
        stopOnStageUpSprite = new pumpkin.display.Sprite();
        // The rectangle is sized to the stage as it is at the moment of the press, and index 0
        // puts it behind every other stage child.
        stopOnStageUpSprite.graphics.drawSolidRectangle(Color.clear, 0, 0, stage.stageWidth, stage.stageHeight);
        stage.addChildAt(stopOnStageUpSprite, 0);
    }
    protected void UpEvent(CEvent e) {
        instance.stopDrag();
		drag = false;
		if (endAction != null) { endAction(this,e); }
		UniSwf.instance.stage.removeEventListener(MouseEvent.MOUSE_UP, UpEvent);
        // This relies on Down having run first, because that is where stopOnStageUpSprite is
        // created and added.
        UniSwf.instance.stage.removeChild(stopOnStageUpSprite);
        stopOnStageUpSprite = null;
    }
}
