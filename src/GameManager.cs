using UnityEngine;											//importing Unity3d library
using System.Collections;									//importing collections namespace


public class GameManager : MonoBehaviour
{

	public GUISkin pauseMenuSkin, gamePlaySkin;						//declaring a public GUISkin variable
	public Texture2D pauseDialogue,									//declaring public Texture2D variables
		gameOverDialogue,
		levelClearDialogue,
		dimScreenTex;
	
	public AudioClip dialogueMoveFX;								//declaring a public AudioClip
	public AudioClip selectFX;
	public AudioClip backFX;
	public AudioClip levelFX;
	public AudioClip levelClearFX;
	public AudioClip gameWinFX;
	
	private Color transparentColor;									//declaring a private Color variable
	private Color transparentColor2;
	private Color normalColor;
	
	private GameObject player;										//declaring a private GameObject variable
	
	[HideInInspector]public bool infoStop;							//declaring a public hide in inspector bool type variable
	
	private bool gameOver, levelClear, pause,						//declaring a private bool type variable
		pauseMenuReached, replayCheck, mainMenuCheck, nextLevelCheck;							
	
	private	float	initialTimeScale, pauseXPos;					//declaring a private float type variable
	private float nextSteadyTime, levelStartTime, levelTime;
	
	private int loadedLevel;
	
	#region AD

	private GoogleMobileAds.Api.InterstitialAd interstitial;
	private bool levelClearAD, gamePausedAD, gameOverAD;
	
	private void RequestInterstitial()
	{
		string adUnitId = "YOUR_AD_UNIT_ID";
		
		// The one loaded before is released first.
		if (this.interstitial != null)
			this.interstitial.Destroy();
		// Initialize an InterstitialAd.
		this.interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
		// Load an interstitial ad
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder()
			.Build();
		this.interstitial.LoadAd(request);
	}

	#endregion

	void Start()													//The Start function is called before the first Update call.
	{		
		RequestInterstitial();
		
		// Each of these flags allows one ad for its kind of menu. The matching Load...Ad method
		// clears the flag once an ad is actually shown.
		levelClearAD = true;
		gamePausedAD = true;
		gameOverAD = true;
		
		// The level opens frozen, with input blocked. Play only begins once time and input are
		// restored from outside this method.
		Time.timeScale = 0;											//assigning zero to Time.timeScale
		Time.fixedDeltaTime = 0.02F * Time.timeScale;				//assigning fixedDeltaTime to 0.02f * Time.timeScale
		
		player.GetComponent<FPSInputController>().blockInput = true;	//assigning BlockInput	
		
		pauseXPos = 1.0f;											//assigning 1 to pauseXPos
		
		levelStartTime = Time.time;
		
		levelTime = 0;
		
		loadedLevel = Application.loadedLevel;
		
		// Because Start has already set timeScale to 0, this captures 0. PauseGame overwrites it
		// with the live scale before any resume.
		initialTimeScale = Time.timeScale;							//assigning Time.timeScale to initialTimeScale
		
		transparentColor.r = 1.0f;									//assigning 1 to transparentColor.r
		transparentColor.g = 1.0f;									//assigning 1 to transparentColor.g
		transparentColor.b = 1.0f;									//assigning 1 to transparentColor.b
		transparentColor.a = 0.7f;									//assigning 0.7 to transparentColor.a
		
		transparentColor2.r = 1.0f;									//assigning 1 to transparentColor2.r
		transparentColor2.g = 1.0f;									//assigning 1 to transparentColor2.g
		transparentColor2.b = 1.0f;									//assigning 1 to transparentColor2.b
		transparentColor2.a = 0.3f;									//assigning 0.3 to transparentColor2.a
		
		normalColor.r = 1.0f;										//assigning 1 to normalColor.r
		normalColor.g = 1.0f;										//assigning 1 to normalColor.g
		normalColor.b = 1.0f;										//assigning 1 to normalColor.b
		normalColor.a = 1.0f;										//assigning 1 to normalColor.a
		
		pause = false;												//assigning false to pause
		pauseMenuReached = false;									//asigning false to pauseMenuReached
		replayCheck = false;										//asigning false to replayCheck
		mainMenuCheck = false;										//asigning false to mainMenuCheck
		
		gameOver = false;											//assigning false to gameOver
		levelClear = false;											//asigning false to levelClear
		
		infoStop = true;											//assigning true to infoStop
		
		// Font and slider sizes are derived from the screen width so they scale with resolution.
		// For example, at a width of 1000 the label font is 1000 * 12 / 500 = 24.
		pauseMenuSkin.label.fontSize = Screen.width * 12/500;
		// Integer division happens after the multiplication, so 1/50 does not become 0. At a width
		// of 1000, this gives a font size of 20.
		gamePlaySkin.customStyles[6].fontSize =  Screen.width * 1/50;
		gamePlaySkin.customStyles[10].fontSize = Screen.width * 1/25;
		gamePlaySkin.customStyles[11].fontSize = Screen.width * 1/25;
		pauseMenuSkin.verticalSlider.fixedWidth = Screen.width * 0.025f;	
		
		audio.clip = levelFX;
		if(PlayerPrefs.GetString("Music") != "OFF")										//play the level music if music is not turned off
		{
			audio.Play();
		}
		
		if(PlayerPrefs.GetString("Sound") != "OFF")
		{
			// Sound effects are muted by turning off the player's listener, not by changing the
			// volume of each clip.
			player.GetComponentInChildren<AudioListener>().enabled = true;
		}
		else
		{
			player.GetComponentInChildren<AudioListener>().enabled = false;
		}
		
		// The hard-coded targets here (90 s for level 1, 60 s for level 2) must match the numbers
		// shown on the level-clear screen in OnGUI.
		if(Application.loadedLevel == 1)
		{
			player.GetComponent<FPSInputController>().steadyAimTime = 60.0f;
			nextSteadyTime = 90.0f;
			
			if(GoogleAnalyticsV3.instance)
			{	
				GoogleAnalyticsV3.instance.LogScreen("Level 1");
			}	
			
		}
		else if(Application.loadedLevel == 2)
		{
			// Level 2 starts with the aim time saved when level 1 was cleared. If level 2 is
			// loaded before any save, PlayerPrefs.GetFloat returns 0.
			player.GetComponent<FPSInputController>().steadyAimTime = PlayerPrefs.GetFloat("Level2SteadyAimTime");
			nextSteadyTime = 60.0f;
			
			if(GoogleAnalyticsV3.instance)
			{	
				GoogleAnalyticsV3.instance.LogScreen("Level 2");
			}
		}
		else if(Application.loadedLevel == 3)
		{
			player.GetComponent<FPSInputController>().steadyAimTime = PlayerPrefs.GetFloat("Level3SteadyAimTime");
			
			if(GoogleAnalyticsV3.instance)
			{	
				GoogleAnalyticsV3.instance.LogScreen("Level 3");
			}
		}
	}
	
	void Awake()
	{		
		// The player is found in Awake so that Start can use it. Start runs after every object's
		// Awake, so the lookup is complete by then.
		player = GameObject.Find("Player");
	}
		
	public void GameOver()	//Function for Transition when the game is over.
	{
		audio.Stop();		
		
		player.GetComponent<FPSInputController>().blockInput = true;	//assigning BlockInput	
		audio.PlayOneShot(dialogueMoveFX);
		
		Time.timeScale = 0;											//assigning zero to Time.timeScale
		Time.fixedDeltaTime = 0 * Time.timeScale;					//assigning zero to Time.fixedDeltaTime
		
		pauseXPos = 1.0f;											//assigning 1 to pauseXPos					
		
		gameOver = true;											//assigning true to gameOver
	}
	
	public void LevelClear()	//Function for Transition when you win.
	{
		audio.Stop();
		
		if(Application.loadedLevel == 1)
		{
			if(PlayerPrefs.GetString("Music") != "OFF")										//play the level clear sound if music is not turned off
			{
				audio.PlayOneShot(levelClearFX);
			}
			
			PlayerPrefs.SetInt("UnlockedLevel", 2);
			
			PlayerPrefs.SetInt("minTime_1", Mathf.FloorToInt(levelTime));
			
			// Leftover time is the next level's target minus the time taken here. For example,
			// clearing level 1 in 70 s leaves 90 - 70 = 20 s, which is added to the current steady
			// aim time.
			nextSteadyTime -= levelTime;
			
			// A level that runs past its target carries nothing over instead of a negative amount.
			// Without this clamp, a 100 s clear would take 10 s off the next level's aim time.
			if(nextSteadyTime <= 0)
			{
				nextSteadyTime = 0;
			}
			
			// The stored aim time for level 2 is only raised, never lowered, so a slower replay
			// cannot undo a better earlier result. For example, if 75 is stored and this run gives
			// 60 + 20 = 80, the stored value becomes 80.
			if(PlayerPrefs.GetFloat("Level2SteadyAimTime") < (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime))
			{
				PlayerPrefs.SetFloat("Level2SteadyAimTime", nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime);
			}
		}
		else if(Application.loadedLevel == 2)
		{
			if(PlayerPrefs.GetString("Music") != "OFF")										//play the level clear sound if music is not turned off
			{
				audio.PlayOneShot(levelClearFX);
			}
			
			PlayerPrefs.SetInt("UnlockedLevel", 3);
			
			PlayerPrefs.SetInt("minTime_2", Mathf.FloorToInt(levelTime));
			
			// This is the same carry-over as for level 1, using level 2's target of 60 s set in
			// Start.
			nextSteadyTime -= levelTime;
			
			if(nextSteadyTime <= 0)
			{
				nextSteadyTime = 0;
			}
			
			// The stored aim time for level 3 is also only raised, never lowered, in the same way
			// as for level 2.
			if(PlayerPrefs.GetFloat("Level3SteadyAimTime") < (nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime))
			{
				PlayerPrefs.SetFloat("Level3SteadyAimTime", nextSteadyTime + player.GetComponent<FPSInputController>().steadyAimTime);
			}
		}
		else
		{
			// The last level stores only its time. It unlocks nothing, and nothing is carried over
			// because no target was set for it.
			PlayerPrefs.SetInt("minTime_3", Mathf.FloorToInt(levelTime));
		}
		
		player.GetComponent<FPSInputController>().blockInput = true;	//assigning BlockInput	
		audio.PlayOneShot(dialogueMoveFX);
		
		Time.timeScale = 0;											//assigning zero to Time.timeScale
		Time.fixedDeltaTime = 0 * Time.timeScale;					//assigning zero to Time.fixedDeltaTime
		
		pauseXPos = 1.0f;											//assigning 1 to pauseXPos					
		
		levelClear = true;											//assigning true to levelClear
	}
	
	void Update()		//The Update function is called once per frame.
	{	
		// The level clock is measured from Time.time, which stops moving while timeScale is 0.
		// Time paused in menus is therefore not counted. The clock also does not start running
		// until input unblocking restores the time scale.
		levelTime = Time.time - levelStartTime;
		
		if(pause == true || gameOver == true || levelClear == true)		//if pause true
		{
			if(pauseMenuReached == false)									//if pauseMenuReached false
			{
				// The menu panel slides in from the right edge by easing pauseXPos 10% of the way
				// toward 0.58 each frame. The lerp never reaches 0.58 exactly, so the panel counts
				// as arrived once it passes 0.6. The target must stay below that threshold, or
				// pauseMenuReached would never be set.
				pauseXPos = Mathf.Lerp(pauseXPos, 0.58f, 0.1f);
				
				if(pauseXPos <= 0.6f)
				{
					pauseMenuReached = true;								//assigning pauseMenuReached to true
				}
			}
		}
	}
	
	void PauseGame()															//Function for the transition when you pause the game.
	{
		// The current time scale is kept so that ResumeGame can restore the exact same speed
		// later.
		initialTimeScale = Time.timeScale;										//assigning Time.timeScale to initialTimeScale
		
		player.GetComponent<FPSInputController>().blockInput = true;	//assigning BlockInput	
		
		Time.timeScale = 0;														//assigning Time.timeScale to zero
		Time.fixedDeltaTime = 0 * Time.timeScale;								//assigning Time.fixedDeltaTime to zero
		
		pauseXPos = 1.0f;														//assigning 1 to pauseXPos
		
		pause = true;															//assigning true to pause
	}//---------------------------------------PauseGame();
	
	void ResumeGame()															//Function for the transition when you resume the game from pause.
	{
		// A fresh interstitial is requested on each resume. Each instance is only shown once, and
		// a new one has to load before the next menu can show an ad.
		RequestInterstitial();
		
		pause = false;															//assigning false to pause
		
		player.GetComponent<FPSInputController>().blockInput = false;	//unblocking input	
		
		Time.timeScale = initialTimeScale;										//assigning initialTimeScale to Time.timeScale
		// Physics steps are kept at 0.02 s multiplied by the time scale, so they scale along with
		// game speed.
		Time.fixedDeltaTime = 0.02F * Time.timeScale;							//assigning 0.02f * Time.timeScale to Time.fixedDeltaTime
		
		pauseMenuReached = false;												//assigning false to pauseMenuReached
	}
	
	public void UnblockInput()
	{
		player.GetComponent<FPSInputController>().blockInput = false;	//unblocking input	
	}
	
	void OnGUI()																//OnGUI is called for rendering and handling GUI events.
	{
		GUI.skin = gamePlaySkin;
		GUI.depth = -1;
		
		GUI.color = transparentColor2;
		
		// The running level timer is hidden on level 3, which has no target time.
		if(loadedLevel != 3)
		{
		GUI.Label(new Rect(Screen.width*0.2f, Screen.height*0.008f, Screen.width*0.1f, Screen.height*0.1f), "" + Mathf.FloorToInt(levelTime), gamePlaySkin.customStyles[6]);	//draw text tex
		}
		
		if(dimScreenTex)
		{
			if(pause == true || gameOver == true || levelClear == true)						//if pause == true
			{
				GUI.color = transparentColor;													//assinging transparentColor to GUI.color
				
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), dimScreenTex);		//draw dimScreenTex texture at specified cordinates
				
				if(Application.loadedLevel == 1 && levelClear)
				{
					GUI.Label(new Rect(Screen.width*0.15f, Screen.height*0.2f, Screen.width*0.1f, Screen.height*0.1f), "TARGET TIME", gamePlaySkin.customStyles[10]);
					GUI.Label(new Rect(Screen.width*0.4f, Screen.height*0.2f, Screen.width*0.1f, Screen.height*0.1f), "" + 90, gamePlaySkin.customStyles[11]);	//draw text tex
					
					GUI.Label(new Rect(Screen.width*0.15f, Screen.height*0.4f, Screen.width*0.1f, Screen.height*0.1f), "YOUR TIME", gamePlaySkin.customStyles[10]);
					GUI.Label(new Rect(Screen.width*0.4f, Screen.height*0.4f, Screen.width*0.1f, Screen.height*0.1f), "" + Mathf.FloorToInt(levelTime), gamePlaySkin.customStyles[11]);	//draw text tex
					
					GUI.Label(new Rect(Screen.width*0.15f, Screen.height*0.6f, Screen.width*0.1f, Screen.height*0.1f), "STEADY AIM \nTIME FOR \n2ND LEVEL", gamePlaySkin.customStyles[10]);
					GUI.Label(new Rect(Screen.width*0.4f, Screen.height*0.7f, Screen.width*0.1f, Screen.height*0.1f), "" + Mathf.FloorToInt(PlayerPrefs.GetFloat("Level2SteadyAimTime")), gamePlaySkin.customStyles[11]);	//draw text tex
				}
				else if(Application.loadedLevel == 2 && levelClear)
				{
					GUI.Label(new Rect(Screen.width*0.15f, Screen.height*0.2f, Screen.width*0.1f, Screen.height*0.1f), "TARGET TIME", gamePlaySkin.customStyles[10]);
					GUI.Label(new Rect(Screen.width*0.4f, Screen.height*0.2f, Screen.width*0.1f, Screen.height*0.1f), "" + 60, gamePlaySkin.customStyles[11]);	//draw text tex
					
					GUI.Label(new Rect(Screen.width*0.15f, Screen.height*0.4f, Screen.width*0.1f, Screen.height*0.1f), "YOUR TIME", gamePlaySkin.customStyles[10]);
					GUI.Label(new Rect(Screen.width*0.4f, Screen.height*0.4f, Screen.width*0.1f, Screen.height*0.1f), "" + Mathf.FloorToInt(levelTime), gamePlaySkin.customStyles[11]);	//draw text tex
					
					GUI.Label(new Rect(Screen.width*0.15f, Screen.height*0.6f, Screen.width*0.1f, Screen.height*0.1f), "STEADY AIM \nTIME FOR \n3RD LEVEL", gamePlaySkin.customStyles[10]);
					GUI.Label(new Rect(Screen.width*0.4f, Screen.height*0.7f, Screen.width*0.1f, Screen.height*0.1f), "" + Mathf.FloorToInt(PlayerPrefs.GetFloat("Level3SteadyAimTime")), gamePlaySkin.customStyles[11]);	//draw text tex
				}
				else if(Application.loadedLevel == 3 && levelClear)
				{
					GUI.Label(new Rect(Screen.width*0.15f, Screen.height*0.2f, Screen.width*0.1f, Screen.height*0.1f), "CONGRATULATIONS", gamePlaySkin.customStyles[10]);
					GUI.Label(new Rect(Screen.width*0.139f, Screen.height*0.3f, Screen.width*0.1f, Screen.height*0.1f), "YOU BEAT THE GAME", gamePlaySkin.customStyles[11]);	//draw text tex
				}
			}
		}
		
		GUI.color = normalColor;

		
		GUI.skin = pauseMenuSkin;
		GUI.depth = -2;
		
		// The pause button only works during live play. It is disabled while infoStop is set and
		// while any menu is already open.
		if(infoStop == false && levelClear == false && gameOver == false && pause == false)					//if infoStop == false && pause == false
		{
			if(Input.GetKeyDown(KeyCode.P) || GUI.Button(new Rect(Screen.width*0.885f, Screen.height*0.05f, Screen.width*0.0625f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[0]))	//GUI function is used to create a GUI button
			{
				PauseGame();	//called function PauseGame()
				audio.PlayOneShot(dialogueMoveFX);
			}
		}
		
		if(pause == true)												//if pause == true
		{
			// Because this is called from OnGUI, it runs several times per frame. The
			// once-per-menu flag prevents repeat showings.
			LoadPauseAd();
			
			GUI.DrawTexture(new Rect(Screen.width*pauseXPos, 0, Screen.width*0.4f, Screen.height), pauseDialogue);		//draw pauseDialogue texture at specified cordinates
			
			// Choosing replay or main menu does not act right away. It sets a check flag that
			// switches the panel to an "are you sure" prompt.
			if(replayCheck == false && mainMenuCheck == false)
			{			
				if(Input.GetKeyDown(KeyCode.B) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.325f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[1]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(backFX);
					ResumeGame();
				}
				else if(Input.GetKeyDown(KeyCode.N) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*0.45f, Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[2]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(selectFX);
					replayCheck = true;
				}
				else if(Input.GetKeyDown(KeyCode.M) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*0.575f, Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[3]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(selectFX);
					mainMenuCheck = true;
				}		
			
			}
			else if(replayCheck == true || mainMenuCheck == true)
			{
					
				GUI.Label(new Rect(Screen.width*pauseXPos + Screen.width*0.1f, Screen.height*0.32f, Screen.width*0.3f, Screen.height*0.15f), "ARE YOU SURE ?", pauseMenuSkin.label);	//draw text tex
					
				if(replayCheck == true)
				{
					if(Input.GetKeyDown(KeyCode.Y) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.4f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[4]))	//GUI function is used to create a GUI button
					{
						audio.PlayOneShot(selectFX);
						Application.LoadLevel(Application.loadedLevel);
				     }
				}
				else if(Input.GetKeyDown(KeyCode.Y) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.4f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[5]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(selectFX);
					Application.LoadLevel(0);
     			}
				
				// Going back from the prompt clears every check flag, which returns the panel to
				// its first set of choices.
				if(Input.GetKeyDown(KeyCode.U) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.525f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[6]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(backFX);
					replayCheck = false;
					mainMenuCheck = false;
				}
			
			}		
		}
		else if(gameOver == true)											//if gameOver is true
		{		
			LoadGameOverAd();
			
			GUI.DrawTexture(new Rect(Screen.width*pauseXPos, 0, Screen.width*0.4f, Screen.height), gameOverDialogue);	//draw gameOverDialogue texture at specified cordinates
			
			if(replayCheck == false && mainMenuCheck == false)
			{	
				if(Input.GetKeyDown(KeyCode.N) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*0.350f, Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[2]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(selectFX);
					replayCheck = true;
				}
				else if(Input.GetKeyDown(KeyCode.M) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*0.550f, Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[3]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(selectFX);
					mainMenuCheck = true;
				}					
			
			}
			else if(replayCheck == true || mainMenuCheck == true)
			{
					
				GUI.Label(new Rect(Screen.width*pauseXPos + Screen.width*0.1f, Screen.height*0.3f, Screen.width*0.3f, Screen.height*0.15f), "ARE YOU SURE ?", pauseMenuSkin.label);	//draw text tex
					
				if(replayCheck)
				{
					if(Input.GetKeyDown(KeyCode.Y) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.38f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[4]))	//GUI function is used to create a GUI button
					{
						audio.PlayOneShot(selectFX);
						Application.LoadLevel(Application.loadedLevel);
				     }
				}
				else if(Input.GetKeyDown(KeyCode.Y) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.38f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[5]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(selectFX);
					Application.LoadLevel(0);
     			}
				
				if(Input.GetKeyDown(KeyCode.U) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.505f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[6]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(backFX);
					replayCheck = false;
					mainMenuCheck = false;
				}
			
			}		
		}
		else if(levelClear == true)												//if levelClear is true
		{		
			LoadLevelClearAd();
			
			GUI.DrawTexture(new Rect(Screen.width*pauseXPos, 0, Screen.width*0.4f, Screen.height), levelClearDialogue);	//draw levelClearDialogue texture at specified cordinates
			
			if(replayCheck == false && mainMenuCheck == false && nextLevelCheck == false)
			{	
				if(Input.GetKeyDown(KeyCode.B) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.325f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[7]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(selectFX);
					nextLevelCheck = true;
				}
				else if(Input.GetKeyDown(KeyCode.N) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*0.45f, Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[2]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(selectFX);
					replayCheck = true;
				}
				else if(Input.GetKeyDown(KeyCode.M) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*0.575f, Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[3]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(selectFX);
					mainMenuCheck = true;
				}					
			
			}
			else if(replayCheck == true || mainMenuCheck == true || nextLevelCheck)
			{
					
				GUI.Label(new Rect(Screen.width*pauseXPos + Screen.width*0.1f, Screen.height*0.32f, Screen.width*0.3f, Screen.height*0.15f), "ARE YOU SURE ?", pauseMenuSkin.label);	//draw text tex
					
				if(replayCheck)
				{
					if(Input.GetKeyDown(KeyCode.Y) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.4f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[4]))	//GUI function is used to create a GUI button
					{
						audio.PlayOneShot(selectFX);
						Application.LoadLevel(Application.loadedLevel);
				     }
				}
				else if(mainMenuCheck)
				{
					if(Input.GetKeyDown(KeyCode.Y) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.4f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[5]))	//GUI function is used to create a GUI button
					{
						audio.PlayOneShot(selectFX);
						Application.LoadLevel(0);
	     			}
				}
				else if(nextLevelCheck)
				{
					if(Input.GetKeyDown(KeyCode.Y) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.4f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[5]))	//GUI function is used to create a GUI button
					{
						audio.PlayOneShot(selectFX);
						
						// After the last level, "next" goes back to the main menu because there is
						// no further level.
						if(Application.loadedLevel != 3)
						{
							Application.LoadLevel(Application.loadedLevel + 1);
						}
						else
						{
							Application.LoadLevel(0);
						}
	     			}
				}
				
				if(Input.GetKeyDown(KeyCode.U) || GUI.Button(new Rect(Screen.width*pauseXPos + Screen.width*0.05f, Screen.height*(0.525f), Screen.width*0.3f, Screen.height*0.1f), "", pauseMenuSkin.customStyles[6]))	//GUI function is used to create a GUI button
				{
					audio.PlayOneShot(backFX);
					replayCheck = false;
					mainMenuCheck = false;
					nextLevelCheck = false;
				}
			
			}	
		}
	}
	#region Ad
	
	private void LoadGameOverAd()
	{
		if(gameOverAD)
		{
			// This method runs on every OnGUI call while the menu is open. If the ad has not
			// finished loading, it keeps trying on later calls until it shows or the menu closes.
			if (this.interstitial.IsLoaded())
			{
				this.interstitial.Show();
				
				gameOverAD = false;
			}
		}		
	}
	
	private void LoadLevelClearAd()
	{
		if(levelClearAD)
		{
			if (this.interstitial.IsLoaded())
			{
				this.interstitial.Show();
				
				levelClearAD = false;
			}
		}
	}
	
	private void LoadPauseAd()
	{
		if(gamePausedAD)
		{
			if (this.interstitial.IsLoaded())
			{
				this.interstitial.Show();
				
				gamePausedAD = false;
			}
		}
	}
	
	#endregion
}
