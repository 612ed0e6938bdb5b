/*
 * A minimal battle screen. It shows a waiting label until DungeonDB is ready, then a single
 * button. Pressing the button sends BACKTOCALLINGSCENE to this GameObject. As in the debug scene,
 * each state replaces m_guiFunc, which OnGUI runs.
 */
using UnityEngine;

public class BattleDummy : MonoBehaviour {

	SimpleStateMachineWaitCnt m_sm;
	System.Action m_guiFunc;

	void Start(){
		m_sm = new SimpleStateMachineWaitCnt();
		m_sm.Goto(S_INIT);
	}
	void Update(){
		m_sm.Update();
	}
	void OnGUI(){
		if (m_guiFunc != null) {
			m_guiFunc ();
		}
	}
	void S_INIT(bool bFirst){
		if (bFirst) {
			m_guiFunc = () =>
			{
				Rect rCenter = RectUtil.GetCenterRectOnScreen(100f,100f);
				GUI.Button(rCenter, "通信中");
			};
		} else if (DungeonDB.isReady) {
			m_sm.Goto(S_STARTBATTLE);
		}
	}
	void S_STARTBATTLE(bool bFirst){
		if (bFirst) {
			m_guiFunc = () =>
			{
				Rect rCenter = RectUtil.GetCenterRectOnScreen(100f,100f);
				if (GUI.Button(rCenter, "戦闘しました")) {
					m_sm.Goto(S_ENDBATTLE);
				}
			};
		}
	}
	void S_ENDBATTLE(bool bFirst){
		if (bFirst) {
			// SendMessage needs a receiver on this GameObject. BattleDummyScene defines a method
			// with this name.
			gameObject.SendMessage("BACKTOCALLINGSCENE");
		}
	}
}
