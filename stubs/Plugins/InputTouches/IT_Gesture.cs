// Stand-in for the InputTouches gesture plug-in (IT_Gesture events, DragInfo, SwipeInfo): the events are raised by the host's touches through the public static Raise* methods.
using UnityEngine;

public class DragInfo
{
	public Vector2 pos;
	public Vector2 delta;

	public DragInfo(Vector2 pos, Vector2 delta)
	{
		this.pos = pos;
		this.delta = delta;
	}
}

public class SwipeInfo
{
	public Vector2 startPoint;
	public Vector2 endPoint;
	public Vector2 direction;
	public float angle;
	public float duration;
	public float speed;
	public int index;
	public bool isMouse;

	/// <summary>direction = end - start, angle from VectorToAngle, speed = distance / duration.</summary>
	public SwipeInfo(Vector2 startPoint, Vector2 endPoint, float duration, int index = 0, bool isMouse = false)
	{
		this.startPoint = startPoint;
		this.endPoint = endPoint;
		this.direction = endPoint - startPoint;
		this.angle = IT_Gesture.VectorToAngle(direction);
		this.duration = duration;
		this.speed = duration > 0f ? direction.magnitude / duration : 0f;
		this.index = index;
		this.isMouse = isMouse;
	}
}

public class IT_Gesture : MonoBehaviour
{
	public delegate void TouchUpHandler(Vector2 pos);
	public delegate void DraggingStartHandler(DragInfo dragInfo);
	public delegate void DraggingHandler(DragInfo dragInfo);
	public delegate void DraggingEndHandler(DragInfo dragInfo);
	public delegate void SwipeHandler(SwipeInfo sw);
	public delegate void SwipingHandler(SwipeInfo sw);

	public static event TouchUpHandler onTouchUpE;
	public static event DraggingStartHandler onDraggingStartE;
	public static event DraggingHandler onDraggingE;
	public static event DraggingEndHandler onDraggingEndE;
	public static event SwipeHandler onSwipeE;
	public static event SwipingHandler onSwipingE;

	/// <summary>Angle of a vector in degrees, 0..360, counter-clockwise from +x.</summary>
	public static float VectorToAngle(Vector2 dir)
	{
		float a = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		if (a < 0f) a += 360f;
		return a;
	}

	public static void RaiseTouchUp(Vector2 pos) { if (onTouchUpE != null) onTouchUpE(pos); }
	public static void RaiseDraggingStart(DragInfo info) { if (onDraggingStartE != null) onDraggingStartE(info); }
	public static void RaiseDragging(DragInfo info) { if (onDraggingE != null) onDraggingE(info); }
	public static void RaiseDraggingEnd(DragInfo info) { if (onDraggingEndE != null) onDraggingEndE(info); }
	public static void RaiseSwiping(SwipeInfo info) { if (onSwipingE != null) onSwipingE(info); }
	public static void RaiseSwipe(SwipeInfo info) { if (onSwipeE != null) onSwipeE(info); }
}
