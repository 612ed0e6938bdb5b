/*
 * Each frame, handles keyboard and mouse input only when enabled, then always renders.
 */
using UnityEngine;

public class MLMovieClipOverlayCameraBehaviour : MovieClipOverlayCameraBehaviour 
{
	public override void Update ()
	{
		if(enableKeyboard)
		{
			handleKeyboardInput();
		}
		
		if(enableMouse)
		{
			handleUserInput();
		}
		
		renderFrame();
	}
}//class MLMovieClipOverlayCameraBehaviour
