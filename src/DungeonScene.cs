/*
 * Scene hooks: three load a named scene through MLSceneBase.LoadScene, LoadMenu clearing
 * DungeonInfo first, while LoadBattle sets the encounter flag, saves dungeon state and changes to
 * Battle2Scene in normal start mode.
 */
using UnityEngine;

public class DungeonScene : MLSceneBase
{
	//======================================================================

	//各シーンAPIの呼び出しはMLSceneBase.LoadSceneを使用してください

	void LoadPreScene()
	{
		MLSceneBase.LoadScene("DungeonPreScene");
	}

	void LoadDungeonDbgSelScene()
	{
		MLSceneBase.LoadScene("DungeonDbgSelScene");
	}

	void LoadMenu()
	{
		// ダンジョン情報クリア
		DungeonInfo.Clear();
		MLSceneBase.LoadScene("BootScene");
	}

	void LoadBattle()
	{
		// エンカウント情報
		DungeonInfo.m_encount_flag = true;

		// 一時情報を保存
		DungeonRestore.Save();
		// バトルシーンに遷移
		Battle2DB.isEncountOnMap = false;
		Battle2Info.m_startMode = Battle2.STARTMODE.NORMAL;
		MLSceneManager.ChangeScene("Battle2Scene", null);
	}

} // class
