/*
 * Wraps Unity's Social API, routed to Google Play Games after Init, for sign-in, sign-out,
 * reporting achievements and opening the achievements screen. Achievements that reported
 * successfully are recorded in PlayerPrefs as a comma-joined list of "achievementId/userId"
 * entries. SendAchievement checks that list first, so a repeat report for the same signed-in user
 * is skipped. ConfirmAchievement asks the server for the user's titles, matches them against the
 * master title conditions and reports the linked achievement for each match. It can then open the
 * platform UI. Init must run before ExecLogout, because ExecLogout casts Social.Active to
 * PlayGamesPlatform.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public static class GameCenterUtil {

	/// <summary>
	/// Guards Init so PlayGamesPlatform.Activate runs at most once per process.
	/// </summary>
	private static bool m_initialize = false;
	private static string UTIL_ACHIEVE_SAVE_KEY = "achievement_key";
	private static Action<IAchievement[]> m_loadAchievementsCallback;

	/// <summary>
	/// Only runs while signed in, because each entry is tied to the current user id; for example
	/// stored "a/u1" plus Save("b") for user u1 becomes "a/u1,b/u1".
	/// </summary>
	private static void Save(string i_achieve_id) {
		if(!Social.localUser.authenticated) return;
		
		string key  = PlayerPrefs.GetString(UTIL_ACHIEVE_SAVE_KEY);
		List<string> _lstkey;
		// PlayerPrefs.GetString returns an empty string for a missing key, and splitting that
		// would leave one empty entry in the list.
		if (key == null || key == string.Empty) {
			_lstkey = new List<string>();
		}
		else{
			_lstkey = new List<string>(key.Split(','));
		}
		_lstkey.Add(i_achieve_id+"/"+Social.localUser.id);
		
		PlayerPrefs.SetString(UTIL_ACHIEVE_SAVE_KEY, string.Join(",",_lstkey.ToArray()));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns false when signed out or nothing is stored, so SendAchievement will attempt the
	/// report.
	/// </summary>
	private static bool ContainCheck(string i_achieve_id) {
		if(!Social.localUser.authenticated) return false;
		
		string key  = PlayerPrefs.GetString(UTIL_ACHIEVE_SAVE_KEY);
		List<string> _lstkey;
		if (key == null || key == string.Empty) {
			return false;
		}
		_lstkey = new List<string>(key.Split(','));
		if(_lstkey.Contains(i_achieve_id+"/"+Social.localUser.id)) return true;
		
		return false;
	}

	public static void ConfirmAchievement(bool i_showPlatformAchievement)
	{
		// The blocker and loading indicator are released first thing in the response callback,
		// before the result is checked.
		InteractionBlocker.Start();
		MLLoading.Show();
		
		var checkInfo = new NReq_title_get_title ();
		checkInfo.start ((NReq_title_get_title.ResponseData res) => {
			MLLoading.Hide();
			InteractionBlocker.End();
			
			if( !ErrorCheck.ResponceErrorCheck( res.header ) && res.user_title != null){
				var conditions = Global.param.master.mst_title_condition_list;
				// A null condition table stops the loop before any title is examined; each owned
				// title is compared with every condition, so several matching conditions give
				// several reports.
				for(var i=0;i<res.user_title.Length && conditions != null ; i++){
					foreach(KeyValuePair<int, NR_parts_mst_title_condition> condition in conditions) {
						if(res.user_title[i].title_id.Equals(condition.Value.title_id)){
							if(!string.IsNullOrEmpty(condition.Value.achievement_id_ios) ||
							   !string.IsNullOrEmpty(condition.Value.achievement_id_android) ) {
								GameCenterUtil.SendAchievement(condition.Value.achievement_id_android, 100);
							}
						}
					}
				}
			}
			
			// The achievements screen opens whenever requested, even when the response carried an
			// error.
			if(i_showPlatformAchievement) GameCenterUtil.ShowAchievement();
			return;
		});
	}

	public static void Init(){
		if(!m_initialize){
			PlayGamesPlatform.Activate();
			m_initialize = true;
		}
	}

	/// <summary>
	/// When offline, the failure callback runs without an authentication attempt; callbacks run
	/// inside the platform's authentication callback.
	/// </summary>
	public static void ExecLogin(Action i_successCallback = null, Action i_failureCallback = null){
		if(Application.internetReachability!=NetworkReachability.NotReachable){
			Social.localUser.Authenticate( (bool success)=>{
				if( success ){
					if(i_successCallback!=null) i_successCallback();
				}else{
					PlayerPrefs.SetInt("android_play_autologin", 0);
					PlayerPrefs.Save();
					if(i_failureCallback!=null) i_failureCallback();
				}
			});
		}else{
			if(i_failureCallback!=null) i_failureCallback();
		}
	}

	/// <summary>
	/// A sign-out counts as success as soon as SignOut is called, with no result to wait for.
	/// </summary>
	public static void ExecLogout(Action i_successCallback = null, Action i_failureCallback = null) {
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			((PlayGamesPlatform)Social.Active).SignOut();
			if(i_successCallback!=null) i_successCallback();
		}
		else
		{
			if(i_failureCallback!=null) i_failureCallback();
		}
	}

	/// <summary>
	/// Reports signed in only when the network is reachable and the local user is authenticated.
	/// </summary>
	public static bool CheckLoginStatus(){
		if(Application.internetReachability!=NetworkReachability.NotReachable){
			if(Social.localUser.authenticated){
				return true;
			}
			return false;
		}else{
			return false;
		}
	}

	/// <summary>
	/// The success callback runs right after the UI is requested, not when it closes.
	/// </summary>
	public static void ShowAchievement( Action i_successCallback = null, Action i_failureCallback = null ){
		if(CheckLoginStatus()){
			Social.ShowAchievementsUI();
			if(i_successCallback!=null) i_successCallback();
		}else{
			if(i_failureCallback!=null) i_failureCallback();
		}
	}

	/// <summary>
	/// Offline calls do nothing and are not queued; the id is recorded only on a successful report,
	/// so a failed report is tried again on the next call.
	/// </summary>
	public static void SendAchievement( string i_achievementId, int i_percent ){
		if(Application.internetReachability!=NetworkReachability.NotReachable){
			if(!ContainCheck( i_achievementId ))
			Social.ReportProgress( i_achievementId, 100, delegate(bool success){ 
				if(success){
					Save(i_achievementId);
				}
			});
		}
	}

	public static void LoadAchievement(){
		// The callback is built once and kept in the static field for later calls.
		if( m_loadAchievementsCallback == null )
		{
			m_loadAchievementsCallback = delegate(IAchievement[] achievements) {
				if(achievements.Length > 0)
				{
					var str = "My achievements:\n";
					foreach(var achievement in achievements)
					{
						str += "\t" + achievement.id
						+ " " + achievement.percentCompleted
						+ " " + achievement.completed
						+ " " + achievement.lastReportedDate + "\n";
						
					}
				}
			};
		}
		Social.LoadAchievements(m_loadAchievementsCallback);
	}

	public static void GetAchievement(string i_achievementId){
		
	}
}
