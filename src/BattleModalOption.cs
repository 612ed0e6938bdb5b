/*
 * Option modal whose three close methods each store a distinct int code before closing, letting
 * the caller tell cancel, sound and help apart.
 */
using UnityEngine;

public class BattleModalOption : UIModalPassingData<int>
{
	public UIButton m_bt_help;
	public const int CANCEL = 0;
	public const int SOUND = 1;
	public const int HELP = 2;
	
	// キャンセルで閉じる.
	public void CloseCancel()
	{
		returnValue = CANCEL;
		modal.Close();
	}
	
	// サウンドで閉じる.
	public void CloseSound()
	{
		returnValue = SOUND;
		modal.Close();
	}

	// ヘルプで閉じる.
	public void CloseHelp()
	{
		returnValue = HELP;
		modal.Close();
	}
}
