// Stand-in for the Google Play Games plug-in pieces the scripts name (PlayGamesPlatform, OnStateLoadedListener, Invitation, TurnBasedMatch): never signed in, every report fails, reaches nothing.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		public static PlayGamesPlatform Instance
		{
			get { if (instance == null) instance = new PlayGamesPlatform(); return instance; }
		}

		/// <summary>Makes this platform Social.Active.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void SignOut() { }

		public ILocalUser localUser { get { return user; } }
		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { if (callback != null) callback(new IUserProfile[0]); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
		public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { if (callback != null) callback(new IAchievementDescription[0]); }
		public void LoadAchievements(Action<IAchievement[]> callback) { if (callback != null) callback(new IAchievement[0]); }
		/// <summary>
		/// Gives null in this stub, while the plug-in returns a new achievement object.
		/// </summary>
		public IAchievement CreateAchievement() { return null; }
		public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
		public void LoadScores(string leaderboardID, Action<IScore[]> callback) { if (callback != null) callback(new IScore[0]); }
		public ILeaderboard CreateLeaderboard() { return null; }
		public void ShowAchievementsUI() { }
		public void ShowLeaderboardUI() { }
		/// <summary>
		/// Fails at once with no sign-in attempt, unlike the plug-in, which tries to sign the
		/// player in.
		/// </summary>
		public void Authenticate(ILocalUser u, Action<bool> callback) { if (callback != null) callback(false); }
		public void LoadFriends(ILocalUser u, Action<bool> callback) { if (callback != null) callback(false); }
		public void LoadScores(ILeaderboard board, Action<bool> callback) { if (callback != null) callback(false); }
		public bool GetLoading(ILeaderboard board) { return false; }
	}

	/// <summary>The local player: never authenticated.</summary>
	public class PlayGamesLocalUser : ILocalUser
	{
		public string userName { get { return string.Empty; } }
		public string id { get { return string.Empty; } }
		public bool isFriend { get { return false; } }
		public UserState state { get { return UserState.Offline; } }
		public Texture2D image { get { return null; } }
		public IUserProfile[] friends { get { return new IUserProfile[0]; } }
		public bool authenticated { get { return false; } }
		public bool underage { get { return false; } }
		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
		public void Authenticate(Action<bool, string> callback) { if (callback != null) callback(false, "not signed in"); }
		public void LoadFriends(Action<bool> callback) { if (callback != null) callback(false); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}
