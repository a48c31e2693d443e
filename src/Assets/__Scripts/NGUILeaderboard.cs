/*
 * Shows the Google Play Games leaderboard when its button is clicked. If the local user is not
 * signed in, it signs in first and calls OnClick again on success. The saved local score, or 0 if
 * there is none, is reported before the leaderboard is shown.
 */
using UnityEngine;
using System;

using GooglePlayGames;

public class NGUILeaderboard : MonoBehaviour {

	private static NGUILeaderboard myInstance;
	
	public static NGUILeaderboard Instance {
		get {
			if(myInstance == null) {
				myInstance = FindObjectOfType(typeof(NGUILeaderboard)) as NGUILeaderboard;
			}
			
			return myInstance;
		}
	}
	
	private static Action<bool> du;

	void OnClick()
	{
		//---- google play services
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();

		if(!Social.localUser.authenticated) {
			// Sign-in finishes in this callback, so OnClick returns at once and does its score
			// work only on the re-run after a successful sign-in.
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					PlayerPrefs.SetString("have_been_logged_id", Social.localUser.id);
					Debug.Log("Authentication successful");
					string userInfo = "Username: " + Social.localUser.userName + 
						"\nUser ID: " + Social.localUser.id + 
							"\nIsUnderage: " + Social.localUser.underage;
					Debug.Log(userInfo);
					OnClick();	// signed in: now submit the score and show the leaderboard
				}
				else
					Debug.Log("Authentication failed");
				
				return;
			});
			return;
		}
		
		if(PlayerPrefs.HasKey("player_score")) {
			int rescore = PlayerPrefs.GetInt("player_score");
			SaveScorePlayService(rescore);
		} else {
			SaveScorePlayService(0);
		}
		
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.ShowLeaderboardUI();
	}

	public void SaveScorePlayService(int gameScore)
	{
		GooglePlayGames.PlayGamesPlatform.Activate();
		// Reports only for a signed-in user; otherwise it just logs.
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(gameScore,"YOUR_LEADERBOARD_ID",(bool success) => {
				// handle success or failure
				Debug.Log("Submit Score authenticated = " + gameScore);
				
				return;
			});

			Debug.Log ("submit score to play service : "+gameScore);
		} else {
			Debug.Log("Authentication failed when score submit");
		}
	}
	
	public void SaveScoreLocal(int gameScore) {
		// Overwrites any stored score without comparing it to the old one.
		PlayerPrefs.SetInt ("player_score", gameScore);
	}
}
