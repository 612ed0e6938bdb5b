/*
 * On start, tutorial control is set up or removed and loading is hidden. Before leaving for a
 * dungeon, the models are returned first.
 */
using UnityEngine;

public class MapScene : MLSceneBase {

	protected  override void _start()
	{
        TQ_MainControl.CreateIfTutorial_OR_DestroyIfNot();

		MLLoading.Show(false);
	}

	void LoadDungeonScene()
	{
		TQ_MainControl.Map_GoingToDungeon = true;

		// まずダンジョン行く前にモデル返却
		if(MapModelManager.V != null)
		{
			MapModelManager.V.ReturnModel();
		}
		MLSceneManager.ChangeScene("DungeonPreScene");
	}

	void LoadMySelf()
	{
        MLSceneManager.ChangeScene("MapScene");
	}




}
