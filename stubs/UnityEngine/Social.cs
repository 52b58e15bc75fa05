// Stand-in for the Unity engine's Game Center (a sign-in service): the local user never signs in and every report answers false.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
	}

	class LocalUser : ILocalUser
	{
		public bool authenticated { get { return false; } }
		public void Authenticate(Action<bool> callback) { callback(false); }
	}

	class Achievement : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
		public static void ResetAllAchievements(Action<bool> callback) { callback(false); }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		static readonly ILocalUser user = new LocalUser();
		public static ILocalUser localUser { get { return user; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		public static void ReportProgress(string id, double progress, Action<bool> callback) { callback(false); }
		public static IAchievement CreateAchievement() { return new Achievement(); }
		/// <summary>
		/// These calls show nothing in this stub, unlike Unity, which opens the active platform's
		/// achievements or leaderboard screen.
		/// </summary>
		public static void ShowAchievementsUI() { }
		public static void ShowLeaderboardUI() { }
	}
}
