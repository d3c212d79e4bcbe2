/*
 * Decides the outcome of level 1 each frame: clear when every tagged enemy is destroyed, and loss
 * on death, an alarm, or running out of ammo. Awake caches the enemies and the player before Start
 * resets the flags. The shared gameOver flag blocks a later outcome once any path has begun. The
 * running-out-of-ammo path waits 6 seconds, then checks enemies itself, because gameOver would
 * block the normal clear. The loss paths slow time to half speed and grow an overlay texture.
 * After 2 seconds they hand off to GameManager.GameOver.
 */
using UnityEngine;

public class Level_1_Conditions : MonoBehaviour {

	/// <summary>
	/// Enemies whose MarineTroopHitDownToRun component turns on the alarm as soon as it is enabled.
	/// </summary>
	public MarineTroopHitDownToRun[] alarmTriggeringEnemies;
	public Texture2D deadTex;
	public Texture2D gameOverTex;
	public AudioClip deadFX;
	public AudioClip alarmFX;
	private Color transparentColor;
	private Color normalColor;
	private GameObject[] enemy;
	private GameObject player;
	/// <summary>
	/// Extra scale for the overlay, eased from 0 toward 0.2.
	/// </summary>
	private float deadTexSize;
	private bool levelClear;
	private bool check;
	private bool gameOver;
	private bool enemiesElim;
	private bool deadTexDisplay;
	private bool gameOverTexDisplay;
	private bool alarmTriggered;

	// Use this for initialization
	void Start () {
		transparentColor = new Color (1f, 1f, 1f, 0.7f);
		normalColor = new Color (1f, 1f, 1f, 1f);
		check = true;
		gameOver = false;
		enemiesElim = false;
		levelClear = false;
		deadTexDisplay = false;
		gameOverTexDisplay = false;
		alarmTriggered = false;
		deadTexSize = 0f;
	}

	void Awake() {
		enemy = GameObject.FindGameObjectsWithTag ("Enemy");
		player = GameObject.Find ("Player");
	}

	// Update is called once per frame
	void Update () {
		if (deadTexDisplay || gameOverTexDisplay) {
			// The overlay grows 0.5% of the remaining gap each frame and never quite reaches 0.2.
			deadTexSize = Mathf.Lerp (deadTexSize, 0.2f, 0.005f);
		}
		if (!enemiesElim) {
			CheckEnemy();
		}
		if (!alarmTriggered) {
			CheckForAlarm();
		}
		if (player.GetComponent<PlayerManager> ().m24_Gun_Empty && player.GetComponent<PlayerManager> ().m24_Semi_Empty && !gameOver) {
			GameOverWithDelay();
		}
		// The health check needs exactly 0, so a negative value would not count as dead.
		if (player.GetComponent<PlayerManager> ().playerHealth == 0 && !gameOver) {
			Dead ();
		}
	}

	void GameOverDisplay() {
		gameOver = true;
		deadTexSize = 0f;
		player.GetComponent<FPSInputController> ().blockInput = true;
		player.audio.volume = 0;
		audio.PlayOneShot (deadFX);
		Time.timeScale = 0.5f;
		Time.fixedDeltaTime = Time.timeScale * 0.02f;
		gameOverTexDisplay = true;
		Invoke ("GameOver", 2f);
	}

	void Dead() {
		gameOver = true;
		deadTexSize = 0f;
		player.GetComponent<FPSInputController> ().blockInput = true;
		player.audio.volume = 0;
		audio.PlayOneShot (deadFX);
		Time.timeScale = 0.5f;
		Time.fixedDeltaTime = Time.timeScale * 0.02f;
		deadTexDisplay = true;
		Invoke ("GameOver", 2f);
	}

	void GameOverWithDelay() {
		gameOver = true;
		// Invoke uses scaled time, so the delay is 6 game seconds.
		Invoke ("FinalCheck", 6f);
	}

	void FinalCheck() {
		if (!enemiesElim) {
			GameOverDisplay ();
		} else {
			// GameManager is called directly, because LevelClear() here would be blocked by the
			// gameOver flag that GameOverWithDelay already set.
			gameObject.GetComponent<GameManager> ().LevelClear ();
		}
	}
	
	void GameOver() {
		deadTexDisplay = false;
		gameOverTexDisplay = false;
		gameObject.GetComponent<GameManager> ().GameOver ();
	}
	
	void LevelClear() {
		if (!gameOver) {
			gameObject.GetComponent<GameManager> ().LevelClear ();
			gameOver = true;
		}
	}

	void CheckEnemy() {
		int k = 0;
		for (int j = 0; j < enemy.Length; j ++) {
			// Destroyed Unity objects compare as false, so k counts the enemies still alive in the
			// scene.
			if (enemy[j])
			{
				k ++;
			}
		}
		if (k == 0) {
			enemiesElim = true;
			LevelClear();
		}
	}

	void AlarmTriggered() {
		// Setting gameOver here stops a later clear or death from taking over during the 5-second
		// alarm delay.
		gameOver = true;
		alarmTriggered = true;
		GameObject.FindGameObjectWithTag ("Alarm").audio.PlayOneShot (alarmFX);
		Invoke ("GameOverDisplay", 5f);
	}

	void CheckForAlarm() {
		for (int i = 0; i < alarmTriggeringEnemies.Length; i ++) {
			// The !alarmTriggered test stops further enemies in the same loop from raising the
			// alarm a second time.
			if (alarmTriggeringEnemies[i] && alarmTriggeringEnemies[i].enabled && !alarmTriggered) {
				AlarmTriggered();
			}
		}
	}

	void OnGUI() {
		if (deadTexDisplay && deadTex) {
			GUI.color = transparentColor;
			// The overlay is centred by offsetting half of the growth. For example, with scale 0.2
			// and a width of 1000, x is -100 and the width is 1200. Both offsets and both growths
			// use the screen width.
			GUI.DrawTexture (new Rect (-(deadTexSize * 0.5f * Screen.width), -(deadTexSize * 0.5f * Screen.width), Screen.width + deadTexSize * Screen.width, Screen.height + deadTexSize * Screen.width), deadTex);
		} else if (gameOverTexDisplay && gameOverTex) {
			GUI.color = transparentColor;
			GUI.DrawTexture (new Rect (-(deadTexSize * 0.5f * Screen.width), -(deadTexSize * 0.5f * Screen.width), Screen.width + deadTexSize * Screen.width, Screen.height + deadTexSize * Screen.width), gameOverTex);
		}
	}
}
