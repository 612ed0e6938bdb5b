/*
 * A scene component that sets m_disableUniSWF on awake. When it receives BACKTOCALLINGSCENE, it
 * returns to the map or dungeon entry scene, chosen by the previous scene's name.
 */
using UnityEngine;

public class BattleDummyScene : MLSceneBase {

	protected override void _awake(){
		m_disableUniSWF = true;
	}

	void BACKTOCALLINGSCENE(){
		string str = GetPreviousScene();
		if (str.StartsWith ("Map")) {
			MLSceneManager.ChangeScene("MapScene");
		} else if (str.StartsWith ("Dungeon")) {
			MLSceneManager.ChangeScene("DungeonPreScene");
		} else {
			// Any previous scene whose name starts with neither "Map" nor "Dungeon" throws here.
			throw new System.Exception();
		}
	}



}
