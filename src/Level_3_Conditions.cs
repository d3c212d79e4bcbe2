/*
 * Runs the rules of a 60-second level. Each frame, Update counts the time down, checks the
 * player's ammo and health through PlayerManager, and counts live enemies; the first outcome met
 * ends the round. The shared gameOver flag stops any later outcome from acting. A loss slows time,
 * shows a growing overlay and then calls GameManager.GameOver. A win plays sparks, fireworks and a
 * jingle before GameManager.LevelClear. When any enemy's MarineTroopHitDownToRun component is
 * first found enabled, the other live enemies are queued to get it enabled one by one.
 */
using UnityEngine;

public class Level_3_Conditions : MonoBehaviour {
	
	GameObject[] enemy;
	GameObject sparkClone;
	GameObject fireClone;
	public Texture2D deadTex, gameOverTex;
	public AudioClip deadFX, gameWinFX, fireWorkFX, sparksFX;
	public GUISkin gamePlaySkin;
	public GameObject winningSparks, winningFireworks;
	public Transform[] sparkPoints, fireworkPoints;
	Color transparentColor, normalColor;
	GameObject player;
	float deadTexSize;
	float startTime, levelTime;
	bool check, gameOver, enemiesElim, levelClear;
	/// <summary>
	/// Holds the enemy slots queued for ActivateEnemy, in the order their invokes fire; -1 marks a
	/// slot that is empty or already used.
	/// </summary>
	int[] index;
	bool deadTexDisplay, gameOverTexDisplay;
	
	void Start () {
		transparentColor = new Color (1f, 1f, 1f, 0.7f);
		normalColor = new Color (1f, 1f, 1f, 1f);
		gamePlaySkin.customStyles[12].fontSize = Screen.width*1/40;
		check = true;
		gameOver = false;
		enemiesElim = false;
		levelClear = false;
		deadTexDisplay = false;
		gameOverTexDisplay = false;
		deadTexSize = 0;
		startTime = Time.time;
		levelTime = Time.time - startTime;
		// Relies on Awake having filled enemy already; Unity runs Awake before Start.
		index = new int[enemy.Length];
		for (int i = 0; i < index.Length; i++) {
			index[i] = -1;
		}
	}
	
	void Awake () {
		enemy = GameObject.FindGameObjectsWithTag("Enemy");
		player = GameObject.Find("Player");	
	}
	
	void Update () {
		levelTime = Time.time - startTime;
		// The gameOver test makes this fire only once. OnGUI shows FloorToInt(60 - levelTime), so
		// at levelTime 12.4 the label reads 47.
		if (levelTime >= 60) {
			if (gameOver == false) {
				GameOverDisplay();
			}
		}
		if (deadTexDisplay || gameOverTexDisplay) {
			// Each frame moves 0.5% of the remaining gap toward 0.2, so the overlay grows slowly
			// and at a rate tied to frame rate.
			deadTexSize = Mathf.Lerp (deadTexSize, 0.2f, 0.005f);
		}
		// Once every enemy is gone, enemiesElim stays true, so the win sequence in CheckEnemy runs
		// once.
		if (enemiesElim == false) {
			CheckEnemy();
		}
		if (player.GetComponent<PlayerManager>().m24_Gun_Empty && player.GetComponent<PlayerManager>().m24_Semi_Empty && gameOver == false) {
			GameOverWithDelay();
		}
		if (player.GetComponent<PlayerManager>().playerHealth == 0 && gameOver == false) {
			Dead();
		}
		if (levelClear == true) {
			// levelClear is cleared at once so the repeating invoke is started only one time;
			// fireworks then spawn every 1.5 seconds.
			InvokeRepeating ("FireWorks", 0, 1.5f);
			levelClear = false;
		}
	}
	
	void FireWorks () {
		int randomPosition = Random.Range (0, fireworkPoints.Length);
		fireClone = Instantiate (winningFireworks, fireworkPoints[randomPosition].position, fireworkPoints[randomPosition].rotation) as GameObject;
		if (PlayerPrefs.GetString("Sound") != "OFF") {
			fireClone.audio.PlayOneShot(fireWorkFX);	
		}
		// The lifetime matches the 1.5 second repeat, so about one firework exists at a time.
		Destroy (fireClone, 1.5f);
	}
	
	void GameOverDisplay () {
		gameOver = true;
		deadTexSize = 0;
		player.GetComponent<FPSInputController>().blockInput = true;
		player.audio.volume = 0;
		audio.PlayOneShot(deadFX);
		Time.timeScale = 0.5f;
		// At 0.5 the fixed step becomes 0.01, so physics still steps about every 0.02 real
		// seconds. Invoke counts scaled time, so the 2 second delay below lasts about 4 real
		// seconds.
		Time.fixedDeltaTime = Time.timeScale * 0.02f;
		gameOverTexDisplay = true;
		Invoke ("GameOver", 2);
	}
	
	void Dead () {
		gameOver = true;
		deadTexSize = 0;
		player.GetComponent<FPSInputController>().blockInput = true;
		player.audio.volume = 0;
		audio.PlayOneShot(deadFX);
		Time.timeScale = 0.5f;
		Time.fixedDeltaTime = Time.timeScale * 0.02f;
		deadTexDisplay = true;
		Invoke ("GameOver", 2);
	}
	
	void GameOverWithDelay () {
		gameOver = true;
		// Sets gameOver at once to block further checks; FinalCheck then shows the loss, and a win is
		// left to its celebration, which reports the clear.
		Invoke ("FinalCheck", 6);
	}
	
	void FinalCheck () {
		if (enemiesElim == false) {
			GameOverDisplay();	
		}
		else {
			LevelClear();
		}
	}
	
	void GameOver () {
		deadTexDisplay = false;
		gameOverTexDisplay = false;
		gameObject.GetComponent<GameManager>().GameOver();
	}
	
	void LevelClear () {
		if (gameOver == false) {
			gameObject.GetComponent<GameManager>().LevelClear();
			gameOver = true;
		}
	}
	
	/// <summary>
	/// Runs 15 seconds after the win. It calls GameManager directly because CheckEnemy has already
	/// set gameOver, which would make LevelClear skip its report.
	/// </summary>
	void LevelClearDirect () {
		gameObject.GetComponent<GameManager>().LevelClear();
	}
	
	void CheckEnemy () {
		int liveEnemies = 0;
		for (int i = 0; i < enemy.Length; i++) {
			if (enemy[i]) {
				// check limits this to the first enemy found with the component enabled; that
				// enemy then queues every other enemy still alive.
				if (enemy[i].GetComponentInChildren<MarineTroopHitDownToRun>().enabled == true && check == true) {
					int k = 0;
					for (int j = 0; j < enemy.Length; j++) {
						if (i != j) {
							if (enemy[j]) {
								if (enemy[j].GetComponent<EnemyManager>().dead == false) {
									index[k] = j;
									// Delays grow with j, so the invokes fire in the order the
									// slots fill. For example, if enemy 1 triggers while enemies
									// 0, 2 and 3 are alive, index becomes [0, 2, 3, -1] and
									// ActivateEnemy runs at 5, 11 and 14 seconds.
									Invoke ("ActivateEnemy", 5 + j*3);
									k++;
								}
							}
						}
					}
					check = false;
				}
				if (enemy[i].GetComponent<EnemyManager>().dead == false) {
					liveEnemies++;
				}
			}
		}

		// Destroyed enemies are skipped above, so they count as dead. With no tagged enemies at
		// all, this holds on the first frame.
		if (liveEnemies == 0) {
			enemiesElim = true;
			// Setting gameOver here keeps the timer, ammo and health checks from starting a loss
			// during the celebration.
			gameOver = true;
			levelClear = true;
			audio.Stop();
			for (int i = 0; i < sparkPoints.Length; i++) {
				if (sparkPoints[i] != null) {
					sparkClone = Instantiate (winningSparks, sparkPoints[i].position, sparkPoints[i].rotation) as GameObject;
					if (PlayerPrefs.GetString("Sound") != "OFF") {
						sparkClone.audio.clip = sparksFX;
						sparkClone.audio.Play();
					}
				}
			}
			if (PlayerPrefs.GetString("Music") != "OFF") {
				audio.PlayOneShot(gameWinFX);	
			}
			Invoke ("LevelClearDirect", 15);
		}
	}
	
	void ActivateEnemy () {
		int i = 0;
		int j = 0;
		// Takes the first unused slot, which belongs to the invoke firing now.
		for (i=0; i < index.Length; i++) {
			if (index[i] != -1) {
				j = index[i];
				break;
			}
		}
		if (enemy[j]) {
			if (enemy[j].GetComponent<EnemyManager>().dead == false) {
				enemy[j].GetComponentInChildren<PatrolBehavior>().enabled = false;
				enemy[j].GetComponentInChildren<MarineTroopHitDownToRun>().enabled = true;
			}
		}
		// Marks the slot used so the next invoke takes the next one.
		index[i] = -1;
	}
	
	void OnGUI () {
		if (levelTime <= 60 && levelClear == false) {
			GUI.color = transparentColor;
			GUI.Label(new Rect (Screen.width*0.2f, Screen.height*0.008f, Screen.width*0.1f, Screen.height*0.1f), ""+Mathf.FloorToInt(60-(levelTime)), gamePlaySkin.customStyles[12]);
		}
		if (deadTexDisplay == true && deadTex) {
			GUI.color = transparentColor;
			// The rect is enlarged by deadTexSize times the screen width and shifted back by half
			// that amount. At 0.2 on a 1000-pixel-wide screen it is 200 pixels larger and starts
			// at -100, so the image spreads past the edges.
			GUI.DrawTexture(new Rect(-(deadTexSize*0.5f*Screen.width), -(deadTexSize*0.5f*Screen.width), Screen.width+(deadTexSize*Screen.width), Screen.height+(deadTexSize*Screen.width)), deadTex);
		}
		else if (gameOverTexDisplay == true && gameOverTex) {
			GUI.color = transparentColor;
			GUI.DrawTexture(new Rect(-(deadTexSize*0.5f*Screen.width), -(deadTexSize*0.5f*Screen.width), Screen.width+(deadTexSize*Screen.width), Screen.height+(deadTexSize*Screen.width)), gameOverTex);
		}
	}
}
