/*
 * Adds onClickButon to a clicked NGUI button's onClick and darkens its normal sprite. The handler
 * finds the object named 99_btn_wolf-a and flips its toggle. BtAction clears the recorded button
 * name on the next Update.
 */
using UnityEngine;


public class ZendadexNGUIButton : MLMonoBehaviour {
	string click_bt_name = string.Empty;
    
	void Update()
	{
		BtAction();
	}

	public void BtListener(GameObject obj)
	{
		click_bt_name = obj.name;
		UIButton ty = obj.GetComponent<UIButton>();
		ty.normalSprite = "Dark";
		NGUIEventDelegate.Add(ty.onClick, onClickButon);
	}
	public void BtRelease(GameObject obj)
	{
	}
	public void BtAction()
	{
		if(string.IsNullOrEmpty(click_bt_name))
		{
			return;
		}
		click_bt_name = string.Empty;
	}
	public void OnTap()
	{
	}

	void onClickButon()
	{	
		bool tmp = true;
		GameObject g3 = GameObject.Find("99_btn_wolf-a");
		if(g3!=null)
		{
			UIToggle t3 = g3.GetComponent<UIToggle>();
			t3.value ^= tmp;
		}
	}
}
