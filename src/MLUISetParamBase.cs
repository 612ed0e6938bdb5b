/*
 * Null-tolerant helpers for the panels: they write an int or string into a label, or a name into a
 * sprite, and do nothing when the widget is unassigned.
 */
using UnityEngine;

public class MLUISetParamBase : MonoBehaviour
{	
	protected void _setParam( UILabel i_label, int i_Param)
	{
		if(null != i_label)
		{
			i_label.text = i_Param.ToString(); 
		}
	}

	protected void _setParam( UILabel i_label, string i_Param)
	{
		if(null != i_label)
		{
			i_label.text = i_Param; 
		}
	}

	protected void _setParam( UISprite i_Sprite, string i_Name)
	{
		if(null != i_Sprite)
		{
			i_Sprite.spriteName = i_Name; 
		}
	}
}
