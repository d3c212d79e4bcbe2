/*
 * Shows two menu buttons that open the Google Play Games achievements and leaderboard screens, and
 * pushes progress and scores saved in PlayerPrefs to the social platform. Start activates Play
 * Games and signs in automatically only on the first launch, which the "OnceOnly" pref records. It
 * also sets "PostScore" to 1 so that scores are sent once per load. OnGUI runs every GUI pass and,
 * while the user is signed in, unlocks any achievement whose threshold is met, then posts the
 * scores. Each unlock is marked with a "done" string so it is sent only once.
 */
using UnityEngine;
using GooglePlayGames;

public class LeaderboardAchievement : MonoBehaviour {

	/// <summary>
	/// Achievement and leaderboard IDs, set in the Inspector; they are passed unchanged to Social
	/// calls.
	/// </summary>
	public string headshots5AID;
	public string headshots10AID;
	public string headshots20AID;
	public string headshots50AID;
	public string kills50AID;
	public string kills100AID;
	public string maxKillsLID;
	public string minTimeLID_1;
	public string minTimeLID_2;
	public string minTimeLID_3;
	[HideInInspector]
	public bool mainScreen;
	public GUISkin leaderguiSkin;

	void Start () {
		PlayGamesPlatform.Activate ();
		PlayGamesPlatform.DebugLogEnabled = true;
		mainScreen = true;
		if (PlayerPrefs.GetInt ("OnceOnly") == 0)
		{
			Social.localUser.Authenticate((bool success) => {});
			PlayerPrefs.SetInt("OnceOnly", 1);
		}
		PlayerPrefs.SetInt ("PostScore", 1);
	}

	void OnGUI()
	{
		// A lower depth draws on top, so these buttons sit above the level info panel, which uses
		// -1.
		GUI.depth = -2;
		if (Social.localUser.authenticated) {
			// The "done" flag is written right after the call rather than in the callback, so the
			// unlock is not retried on later frames whether or not the report succeeded.
			if (PlayerPrefs.GetInt ("HeadShots") >= 5 && PlayerPrefs.GetString ("headshot5") == string.Empty) {
				Social.ReportProgress (headshots5AID, 100.0, (bool success) => {});
					PlayerPrefs.SetString ("headshot5", "done");
			}		
			if (PlayerPrefs.GetInt ("HeadShots") >= 10 && PlayerPrefs.GetString ("headshot10") == string.Empty) {
				Social.ReportProgress (headshots10AID, 100.0, (bool success) => {});
					PlayerPrefs.SetString ("headshot10", "done");
			}
			if (PlayerPrefs.GetInt ("HeadShots") >= 20 && PlayerPrefs.GetString ("headshot20") == string.Empty) {
				Social.ReportProgress (headshots20AID, 100.0, (bool success) => {});
					PlayerPrefs.SetString ("headshot20", "done");
			}
			if (PlayerPrefs.GetInt ("HeadShots") >= 50 && PlayerPrefs.GetString ("headshot50") == string.Empty) {
				Social.ReportProgress (headshots50AID, 100.0, (bool success) => {});
					PlayerPrefs.SetString ("headshot50", "done");
			}
			if (PlayerPrefs.GetInt ("TotalKills") >= 50 && PlayerPrefs.GetString ("kills50") == string.Empty) {
				Social.ReportProgress (kills50AID, 100.0, (bool success) => {});
					PlayerPrefs.SetString ("kills50", "done");
			}
			if (PlayerPrefs.GetInt ("TotalKills") >= 100 && PlayerPrefs.GetString ("kills100") == string.Empty) {
				Social.ReportProgress (kills100AID, 100.0, (bool success) => {});
					PlayerPrefs.SetString ("kills100", "done");
			}
		}
		// The buttons sit at 80% and 90% of the screen width and 85% of the height, each 6% wide
		// and 10% high.
		if (mainScreen == true && GUI.Button (new Rect (Screen.width * 0.8f, Screen.height * 0.85f, Screen.width * 0.06f, Screen.height * 0.1f), string.Empty, leaderguiSkin.customStyles [1])) {
			if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate ((bool success) => {});
			}
			Social.ShowAchievementsUI ();
		}
		// The flag is cleared before reporting, so the four scores are sent on the first signed-in
		// frame and not again until Start runs.
		if (PlayerPrefs.GetInt ("PostScore") == 1 && Social.localUser.authenticated) {
			PlayerPrefs.SetInt ("PostScore", 0);
			Social.ReportScore (PlayerPrefs.GetInt ("TotalKills"), maxKillsLID, (bool success) => {});
			Social.ReportScore (PlayerPrefs.GetInt ("minTime_1"), minTimeLID_1, (bool success) => {});
			Social.ReportScore (PlayerPrefs.GetInt ("minTime_2"), minTimeLID_2, (bool success) => {});
			Social.ReportScore (PlayerPrefs.GetInt ("minTime_3"), minTimeLID_3, (bool success) => {});
		}
		if (mainScreen == true && GUI.Button (new Rect (Screen.width * 0.90f, Screen.height * 0.85f, Screen.width * 0.06f, Screen.height * 0.1f), string.Empty, leaderguiSkin.customStyles [2])) {
			if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate ((bool success) => {});
			}
			Social.ShowLeaderboardUI ();
		}
	}
}
