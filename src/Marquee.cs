/*
 * Scrolls a BitmapTextField sideways inside a clip rectangle that matches the field's original
 * bounds. The constructor places the marquee into the field's old parent and moves the field
 * inside it. On each frame the update delegate runs one of two states: TextPause counts up to
 * pauseSec, then TextScroll moves the field left by speed per frame until it has travelled
 * srcWidth, puts it back and pauses again.
 */
using System;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;

public class Marquee : DisplayObjectContainer {

	public Marquee( BitmapTextField textField ){
		field = textField;
		field.parent.addChild( this );
		addChild( field );
		clipRect = new Rect( field.x, field.y, field.width, field.height );
		
		EventDispatcher.EventCallback removeEvent = null;
		removeEvent = ( e ) => {
			removeEventListener( CEvent.ENTER_FRAME, Update );
			removeEventListener( CEvent.REMOVED_FROM_STAGE, removeEvent );
		};
		addEventListener( CEvent.ENTER_FRAME, Update );
		addEventListener( CEvent.REMOVED_FROM_STAGE, removeEvent );

		speed = 3f;
		pauseSec = 3f;
		update = TextPause;
	}
	
	public BitmapTextField field { get; protected set; }
	public float speed { get; set; }
	public float pauseSec { get; set; }
	
	private float offset;
	private float counter;
	private Action update;
	
	private void Update(CEvent e) { if (update != null) { update(); } }

	private void TextPause() {
		// Scaling by 60 divided by fps makes the counter rise faster at lower frame rates; at 30
		// fps it gains 2 per second, so a pauseSec of 3 lasts about 1.5 seconds.
		counter += Time.smoothDeltaTime * ( 60f / UniSwf.instance.fps );
		if (counter > pauseSec) {
			counter = 0;
			update = TextScroll;
		}
	}
	
	private void TextScroll() {
		field.x -= speed;
		offset -= speed;
		// For example, with speed 3 and srcWidth 90, after 30 frames offset is -90; subtracting it
		// moves the field right by 90, back to where it started.
		if (-offset >= field.srcWidth) {
			field.x -= offset;
			offset = 0;
			update = TextPause;
		}
	}
}
