// Stand-in for the Google Play Games plug-in (a sign-in and leaderboard service, not rebuilt): signs in a
// local player when asked, keeps the best score reported to each leaderboard in memory, and its
// leaderboard "UI" prints them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
	public static bool DebugLogEnabled;

	readonly Dictionary<string, long> best = new Dictionary<string, long>();

	public static void Activate() {
		if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
	}

	public ILocalUser localUser { get { return this; } }
	public bool authenticated { get; private set; }
	public string userName { get { return authenticated ? Environment.UserName : ""; } }
	public string id { get { return authenticated ? "local-" + Environment.UserName : ""; } }
	public bool underage { get { return false; } }

	public void Authenticate(Action<bool> callback) {
		authenticated = true;
		callback(true);
	}

	public void ReportScore(long score, string board, Action<bool> callback) {
		if (authenticated) {
			long old;
			if (!best.TryGetValue(board, out old) || score > old) best[board] = score;
		}
		callback(authenticated);
	}

	public void ShowLeaderboardUI() {
		Console.WriteLine("Leaderboard:");
		foreach (KeyValuePair<string, long> entry in best) Console.WriteLine("  " + entry.Key + ": " + userName + " " + entry.Value);
	}
}

}
