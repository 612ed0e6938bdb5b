/*
 * Reads only the first touch. It returns null when nothing touches the screen or, in the phase
 * overload, when that touch is in another phase.
 */
using UnityEngine;



// Input関連
public class InputUtil
{
	public InputUtil()
	{
	}
	
	// touch関連
	public static Vector3? GetTouchPosition()
	{
		if(Input.touchCount == 0){
			return null;
		}
		return Input.touches[0].position;
	}
	
	public static Vector3? GetTouchPosition(TouchPhase phase)
	{
		if(Input.touchCount == 0){
			return null;
		}
		
		if(Input.touches[0].phase == phase){
			return Input.touches[0].position;
		}
		
		return null;
	}
}
