using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Single-instance scheduler; the static Run methods assume Start has already set m_self, so call
/// IsReady before scheduling.
/// </summary>
public class MLDelayFunc : MonoBehaviour {
	public class Data{
		public System.Action action;
		public bool isDead;
		public bool isFrameOrSec;		
		public int goal_frame;
		public float goal_time;
	} 

	private List<Data> m_list;
	private static MLDelayFunc m_self;
	public static bool IsReady() {
		return m_self != null;
	}
	
	// Use this for initialization
	void Start () {
		if (m_self != null)
		{
			throw new System.SystemException();
		}
		m_self = this;
		m_list = null;
	}
	
	/// <summary>
	/// frame counts from the current Time.frameCount; 0 or negative runs on the next Update pass.
	/// </summary>
	public static void RunAfterFrame(System.Action action,int frame) {
		var nd = new Data();
		nd.isDead = false;
		nd.isFrameOrSec = true;
		nd.goal_frame = Time.frameCount + frame;
		nd.action = action;
		if (m_self.m_list == null)
		{
			m_self.m_list = new List<Data>();
		}
		m_self.m_list.Add(nd);
	}
	
	public static void RunAfterSec(System.Action action,float sec){
		var nd = new Data();
		nd.isDead = false;
		nd.isFrameOrSec = false;
		// Uses realtimeSinceStartup, so timeScale and pause do not delay the action.
		nd.goal_time = Time.realtimeSinceStartup + sec;
		nd.action = action;
		if (m_self.m_list == null)
		{
			m_self.m_list = new List<Data>();
		}
		m_self.m_list.Add(nd);
	}

	public static void RunNextUpdate(System.Action action){
		RunAfterFrame(action, 1);
	}
	
	// Update is called once per frame
	void Update () {
		if (m_list == null)
			return;
		
		// Actions run over the entries present when this pass starts; an action that schedules another
		// call adds to this list, and the new entry is checked from the next pass.
		int count = m_list.Count;
		for(int n = 0; n < count; ++n){
			var i = m_list[n];
			if (i.isDead){
				continue;
			}
			if (i.isFrameOrSec) {
				if (i.goal_frame <= Time.frameCount) {
					if (i.action != null) {
						i.action();// <--- ここで処理実行
					}
					i.isDead = true;
				}
			} else{
				if (i.goal_time <= Time.realtimeSinceStartup) {
					if (i.action != null) {
						i.action();
					}
					i.isDead = true;
				}
			}
		}
		
		// Removes dead entries one per pass, restarting the scan each time, because removing
		// inside a foreach invalidates it; stops after 1000 removals per frame.
		for(int itr = 0;itr < 1000; ++itr)
		{
			bool bDamp = false;
			foreach(var i in m_list){
				if (i.isDead){
					m_list.Remove(i);
					bDamp = true;
					break;
				}
			}
			if (bDamp == false) { break; }
		}
		
		// 空ならnull
		if (m_list.Count == 0)
			m_list = null;
	}
}
