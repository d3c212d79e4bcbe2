/*
 * Drives the main menu with immediate-mode GUI. Start shows a Google Mobile Ads banner, logs the
 * screen and reads the Music and Sound preferences. Update slides the four menu buttons in one
 * after another and slides any open dialogue panel. OnGUI draws the screen chosen by the play,
 * settings, reset and load flags. Opening a dialogue sets one flag and clears mainScreen; going
 * back resets the slide positions so the cascade replays. The leaderboard object's mainScreen flag
 * is kept in step with this class's own, and choices persist through PlayerPrefs.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class MainMenu : MonoBehaviour {
	
	public GameObject leaderBoard;
	public GUISkin mainMenuSkin;
	public Texture2D menuBackground, menuBackground2, levelsDialogue, settingsDialogue, exitDialogue, resetDialogue;
	public AudioClip selectFX, backFX, menuMoveFX, dialogueMoveFX, mainMenuFX;
	public string BunddleIDShareLink;
	/// <summary>
	/// Positions are fractions of the screen width that OnGUI multiplies by Screen.width. Each one
	/// starts at -0.3 times the width, which places the buttons well off the left edge.
	/// </summary>
	float playXPos, settingsXPos, moreAppsXPos, exitXPos, dialogueXPos;
	/// <summary>
	/// False means that element is still sliding in.
	/// </summary>
	bool playXPosReached, settingsXPosReached, moreAppsXPosReached, exitXPosReached, dialogueXPosReached;
	bool play, settings, moreApps, exit, reset;
	bool music, sound;
	bool load;
	bool mainScreen;
	public GoogleAnalyticsV3 googleAnalytics;
	private GoogleMobileAds.Api.BannerView banner;

	void RequestBanner()
	{
	    string adUnitId = "YOUR_AD_UNIT_ID";
	    
	    // Create a banner at the bottom of the screen.
	    banner = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

	    // Load a banner ad.
	    
	    AdRequest request = new AdRequest.Builder()
								.Build();
		banner.LoadAd(request);
	}
	
	
	void Start () {
		RequestBanner();
		
		banner.Show();
		
		if (GoogleAnalyticsV3.instance) {
			GoogleAnalyticsV3.instance.LogScreen("MainMenu");
		}
		playXPos = -Screen.width*0.3f;
		settingsXPos = -Screen.width*0.3f;
		moreAppsXPos = -Screen.width*0.3f;
		exitXPos = -Screen.width*0.3f;
		dialogueXPos = -Screen.width*0.4f;
		playXPosReached = false;
		// These start as reached so the slide-in begins with the play button alone; each button
		// that arrives starts the next.
		settingsXPosReached = true;
		moreAppsXPosReached = true;
		exitXPosReached = true;
		dialogueXPosReached = false;
		play = false;
		settings = false;
		moreApps = false;
		exit = false;
		reset = false;
		load = false;
		mainScreen = true;
		mainMenuSkin.label.fontSize = Screen.width*1/50;
		mainMenuSkin.customStyles[15].fontSize = Screen.width*1/40;
		audio.clip = mainMenuFX;
		// Only the exact value "OFF" turns sound off. Disabling the AudioSource also silences the
		// menu music played through it.
		if (PlayerPrefs.GetString("Sound") != "OFF") {
			sound = true;	
		}
		else {
			sound = false;	
			audio.enabled = false;
		}
		if (PlayerPrefs.GetString("Music") != "OFF") {
			music = true;
			audio.Play ();
		}
		else {
			music = false;	
			audio.Stop ();
		}
	}
	
	void Update () {
		if (!playXPosReached) {
			// Each frame closes 80% of the gap to 0.1, so x becomes 0.2x + 0.08. From -300 it goes
			// -59.92, -11.90, -2.30, -0.38, 0.004 and then 0.081, passing 0.05 on the sixth frame.
			playXPos = Mathf.Lerp (playXPos, 0.1f, 0.8f);
			if (playXPos >= 0.05f) {
				playXPosReached = true;
				// Putting the next button back off screen lets a return from a dialogue replay the
				// whole cascade.
				settingsXPos = -Screen.width*0.3f;
				settingsXPosReached = false;
				audio.PlayOneShot(menuMoveFX);
			}
		}
		if (!settingsXPosReached) {
			settingsXPos = Mathf.Lerp (settingsXPos, 0.1f, 0.8f);
			if (settingsXPos >= 0.05f) {
				settingsXPosReached = true;
				moreAppsXPos = -Screen.width*0.3f;
				moreAppsXPosReached = false;
				audio.PlayOneShot(menuMoveFX);
			}
		}
		if (!moreAppsXPosReached) {
			moreAppsXPos = Mathf.Lerp (moreAppsXPos, 0.1f, 0.8f);
			if (moreAppsXPos >= 0.05f) {
				moreAppsXPosReached = true;
				exitXPos = -Screen.width*0.3f;
				exitXPosReached = false;
				audio.PlayOneShot(menuMoveFX);
			}
		}
		if (!exitXPosReached) {
			exitXPos = Mathf.Lerp (exitXPos, 0.1f, 0.8f);
			if (exitXPos >= 0.05f) {
				exitXPosReached = true;
				audio.PlayOneShot(menuMoveFX);
			}
		}
		if (play || settings || exit || reset) {
			if (!dialogueXPosReached) {
				// The panel moves 20% of the way toward 0.05 each frame and counts as arrived once
				// it reaches 0, before it fully settles.
				dialogueXPos = Mathf.Lerp (dialogueXPos, 0.05f, 0.2f);
				if (dialogueXPos >= 0) {
					dialogueXPosReached = true;
				}
			}
		}
	}
	
	void OnGUI () {
		if (mainScreen) {
			GUI.DrawTexture (new Rect (0,0,Screen.width, Screen.height), menuBackground);
		}
		else {
			GUI.DrawTexture (new Rect (0,0,Screen.width, Screen.height), menuBackground2);
		}
		// The main buttons are drawn only when no dialogue is open and no load has begun. The
		// else-if chain handles at most one click per pass.
		if (!play && !settings && !moreApps && !exit && !reset && !load) {
			if (GUI.Button (new Rect (Screen.width*playXPos-Screen.width*0.01f, Screen.height*0.17f, Screen.width*0.35f, Screen.height*0.15f), "", mainMenuSkin.customStyles[0])) {
				play = true;
				mainScreen = false;
				leaderBoard.GetComponent<LeaderboardAchievement>().mainScreen = false;
				audio.PlayOneShot(selectFX);
				audio.PlayOneShot(dialogueMoveFX);
			}
			else if (GUI.Button (new Rect (Screen.width*settingsXPos-Screen.width*0.0175f, Screen.height*0.3f, Screen.width*0.35f, Screen.height*0.15f), "", mainMenuSkin.customStyles[1])) {
				settings = true;
				mainScreen = false;
				leaderBoard.GetComponent<LeaderboardAchievement>().mainScreen = false;
				audio.PlayOneShot(selectFX);
				audio.PlayOneShot(dialogueMoveFX);
			}
			else if (GUI.Button (new Rect (Screen.width*moreAppsXPos-Screen.width*0.025f, Screen.height*0.43f, Screen.width*0.35f, Screen.height*0.15f), "", mainMenuSkin.customStyles[2])) {
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=QuadeTix%20Studios&hl=en");
				audio.PlayOneShot(selectFX);
			}
			else if (GUI.Button (new Rect (Screen.width*exitXPos-Screen.width*0.032f, Screen.height*0.56f, Screen.width*0.35f, Screen.height*0.15f), "", mainMenuSkin.customStyles[3])) {
				// Builds the shared link from BunddleIDShareLink.
				Application.OpenURL("http://www.facebook.com/sharer.php?u='https://play.google.com/store/apps/details?id=" + BunddleIDShareLink);
				audio.PlayOneShot(selectFX);
			}
			// Escape quits only from the main screen; inside dialogues it does nothing.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.Quit();	
			}
		}
		else if (play && !load) {
			GUI.DrawTexture (new Rect (Screen.width*dialogueXPos, 0, Screen.width*0.4f, Screen.height), levelsDialogue);
			if (GUI.Button (new Rect (Screen.width*dialogueXPos+Screen.width*0.05f, Screen.height*0.225f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[4])) {
				audio.PlayOneShot(selectFX);
				load = true;
	            // Loads build index 1. load stays true, which hides the menus and shows the
	            // loading label until the scene changes.
	            Application.LoadLevel (1);
			}
			// UnlockedLevel gates the later buttons: 2 shows level 2, and 3 shows levels 2 and 3.
			// Any other value leaves only level 1.
			if (PlayerPrefs.GetInt ("UnlockedLevel") == 2 || PlayerPrefs.GetInt ("UnlockedLevel") == 3) {
				if (GUI.Button (new Rect (Screen.width*dialogueXPos+Screen.width*0.05f, Screen.height*0.375f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[5])) {
					audio.PlayOneShot(selectFX);
					load = true;
					Application.LoadLevel (2);
				}
			}
			if (PlayerPrefs.GetInt ("UnlockedLevel") == 3) {
				if (GUI.Button (new Rect (Screen.width*dialogueXPos+Screen.width*0.05f, Screen.height*0.525f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[6])) {
					audio.PlayOneShot(selectFX);
					load = true;
					Application.LoadLevel (3);
				}				
			}
			if (GUI.Button (new Rect (Screen.width*dialogueXPos+Screen.width*0.05f, Screen.height*0.675f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[7])) {
				play = false;
				mainScreen = true;
				leaderBoard.GetComponent<LeaderboardAchievement>().mainScreen = true;
				// Resetting playXPos and dialogueXPos replays the button slide-in and prepares the
				// next dialogue to slide again.
				playXPos = -Screen.width*0.3f;
				playXPosReached = false;
				dialogueXPos = -Screen.width*0.4f;
				dialogueXPosReached = false;
				audio.PlayOneShot(backFX);
			}
		}
		else if (settings) {
			GUI.DrawTexture (new Rect (Screen.width*dialogueXPos, 0, Screen.width*0.4f, Screen.height), settingsDialogue);
			if (music) {
				// Music and sound each swap between two buttons in the same spot. The flag, the
				// audio source and the preference change together, so the next Start reads the
				// same state.
				if (GUI.Button (new Rect (Screen.width*dialogueXPos+Screen.width*0.05f, Screen.height*0.225f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[9])) {
					audio.PlayOneShot(selectFX);
					music = false;
					audio.Stop ();
					PlayerPrefs.SetString ("Music", "OFF");
				}
			}
			if (!music) {
				if (GUI.Button (new Rect (Screen.width*dialogueXPos+Screen.width*0.05f, Screen.height*0.225f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[10])) {
					audio.PlayOneShot(selectFX);
					music = true;
					audio.Play ();
					PlayerPrefs.SetString ("Music", "ON");
				}				
			}
			if (sound) {
				if (GUI.Button (new Rect (Screen.width*dialogueXPos+Screen.width*0.05f, Screen.height*0.375f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[11])) {
					audio.PlayOneShot(selectFX);
					sound = false;
					audio.enabled = false;
					PlayerPrefs.SetString ("Sound", "OFF");
				}
			}
			if (!sound) {
				if (GUI.Button (new Rect (Screen.width*dialogueXPos+Screen.width*0.05f, Screen.height*0.375f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[12])) {
					audio.PlayOneShot(selectFX);
					sound = true;
					// Re-enabling the source does not resume the music, so it is restarted here
					// when music is on.
					audio.enabled = true;
					if (music) {
						audio.Play ();
					}
					PlayerPrefs.SetString ("Sound", "ON");
				}				
			}
			if (GUI.Button (new Rect (Screen.width*dialogueXPos+Screen.width*0.05f, Screen.height*0.525f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[8])) {
				audio.PlayOneShot(selectFX);
				settings = false;
				// Starting at -0.6 times the width makes the reset panel's width, 0.6 times the
				// width plus dialogueXPos, begin near zero and grow as the panel slides in.
				dialogueXPos = -Screen.width*0.6f;
				dialogueXPosReached = false;
				reset = true;
			}
			if (GUI.Button (new Rect (Screen.width*dialogueXPos+Screen.width*0.05f, Screen.height*0.675f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[7])) {
				settings = false;
				mainScreen = true;
				leaderBoard.GetComponent<LeaderboardAchievement>().mainScreen = true;
				playXPos = -Screen.width*0.3f;
				playXPosReached = false;
				dialogueXPos = -Screen.width*0.4f;
				dialogueXPosReached = false;
				audio.PlayOneShot(backFX);
			}
		}
		if (reset) {
			GUI.DrawTexture (new Rect (Screen.width*0.01f, Screen.height*0.25f, Screen.width*0.6f+dialogueXPos, Screen.height*0.5f), resetDialogue);
			// The warning text and the buttons wait until the panel has arrived.
			if (dialogueXPosReached) {
				GUI.Label (new Rect (Screen.width*0.05f, Screen.height*0.33f, Screen.width*0.5f, Screen.height*0.4f), "Resetting the game will result in losing all your game progress. Proceed ?", mainMenuSkin.label);
				GUI.Label (new Rect (Screen.width*0.075f, Screen.height*0.25f, Screen.width*0.5f, Screen.height*0.4f), "WARNING!", mainMenuSkin.customStyles[15]);
					if (GUI.Button (new Rect (Screen.width*0.3f, Screen.height*0.45f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[13])) {
						// Deletes every stored preference, including UnlockedLevel and the music
						// and sound choices. The music and sound fields keep their current values
						// until Start runs again.
						PlayerPrefs.DeleteAll ();
						audio.PlayOneShot(selectFX);
						reset = false;
						mainScreen = true;
						leaderBoard.GetComponent<LeaderboardAchievement>().mainScreen = true;
						playXPos = -Screen.width*0.3f;
						playXPosReached = false;
						dialogueXPos = -Screen.width*0.4f;
						dialogueXPosReached = false;
					}
					// Cancel goes back to the settings dialogue, which slides in again from -0.4
					// times the width.
					if (GUI.Button (new Rect (Screen.width*0.3f, Screen.height*0.575f, Screen.width*0.3f, Screen.height*0.1f), "", mainMenuSkin.customStyles[14])) {
						reset = false;
						settings = true;
						dialogueXPos = -Screen.width*0.4f;
						dialogueXPosReached = false;
						audio.PlayOneShot(backFX);
					}
			}
		}
		if (load) {
			// Enlarges the shared skin's label font for the loading text; Start sets the size
			// again the next time the menu starts.
			mainMenuSkin.label.fontSize = Screen.width*1/30;
			GUI.Label (new Rect (Screen.width*0.05f, Screen.height*0.05f, Screen.width*0.5f, Screen.height*0.4f), "Loading...", mainMenuSkin.label);
		}
	}
	
}
