/*
 * Sets a shortcut button's icon as both its sprite and its normal button sprite. SetDelegate
 * replaces its click handlers with one delegate that carries this row's list id.
 */
using UnityEngine;

public class MLUIShortCutParts : MLUIListPartsBase
{
	public UIButton m_Button;
	public UISprite m_Sprite;


	void Start()
	{
	}

	public void Setting(string i_IconName)
	{
		// Without a sprite reference, neither the sprite nor the button is changed.
		if (m_Sprite == null)
		{
			_setTestData();
			return;
		}
		m_Sprite.spriteName = i_IconName;
		m_Button.normalSprite = i_IconName;
	}

	void _setTestData()
	{
	}
	
	public void SetDelegate(NGUIEventDelegate i_NguiDelegate)
	{
		var param = new NGUIEventDelegate.Parameter(m_ListId);
		i_NguiDelegate.parameters[0] = param;
		
		m_Button.onClick.Clear();

		m_Button.onClick.Add(i_NguiDelegate);
	}
}
