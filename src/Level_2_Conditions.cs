/*
 * Runs level 2 with the same outcomes as level 1, except that there is no alarm. Instead, the
 * first time any enemy's MarineTroopHitDownToRun is enabled, each other living enemy is queued to
 * be activated one by one. CheckEnemy writes the queue into index, and each delayed ActivateEnemy
 * call takes the earliest filled slot. Awake must run before Start, because Start sizes index from
 * the cached enemy array.
 */
using UnityEngine;

public class Level_2_Conditions : MonoBehaviour {

	private GameObject[] enemy;
	public Texture2D deadTex;
	public Texture2D gameOverTex;
	public AudioClip deadFX;
	private Color transparentColor;
	private Color normalColor;
	private GameObject player;
	private float deadTexSize;
	private bool check;
	private bool gameOver;
	private bool enemiesElim;
	private bool levelClear;
	/// <summary>
	/// The queue of enemy indices waiting to be activated, where -1 marks an empty slot; it has one
	/// slot per enemy.
	/// </summary>
	private int[] index;
	private bool deadTexDisplay;
	private bool gameOverTexDisplay;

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
		deadTexSize = 0f;
		index = new int[enemy.Length];
		for (int i = 0; i < index.Length; i ++) {
			index[i] = -1;
		}
	}
	
	void Awake() {
		enemy = GameObject.FindGameObjectsWithTag ("Enemy");
		player = GameObject.Find ("Player");
	}

	// Update is called once per frame
	void Update () {
		if (deadTexDisplay || gameOverTexDisplay) {
			deadTexSize = Mathf.Lerp (deadTexSize, 0.2f, 0.005f);
		}
		if (!enemiesElim) {
			CheckEnemy();
		}
		if (player.GetComponent<PlayerManager> ().m24_Gun_Empty && player.GetComponent<PlayerManager> ().m24_Semi_Empty && !gameOver) {
			GameOverWithDelay();
		}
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
		Invoke ("FinalCheck", 6f);
	}

	void FinalCheck() {
		if (!enemiesElim) {
			GameOverDisplay ();
		} else {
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
			// The check flag makes this scheduling happen only once for the whole level.
			if (enemy[j] && enemy[j].GetComponentInChildren<MarineTroopHitDownToRun>().enabled && check) {
				int h = 0;
				for (int i = 0; i < enemy.Length; i ++) {
					if (j != i && enemy[i] && !enemy[i].GetComponent<EnemyManager>().dead) {
						index[h] = i;
						// The delay depends on the enemy's array position, not its queue slot.
						// With four enemies and enemy 1 triggered, index becomes [0,2,3,-1] and
						// calls fire at 5, 11 and 14 seconds.
						Invoke("ActivateEnemy", 5f + i * 3f);	
						h ++;						
					}
				}
				check = false;
			}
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

	void ActivateEnemy() {
		int i = 0;
		int j = 0;
		// Calls fire in increasing enemy index, the same order the slots were filled, so the first
		// filled slot belongs to the enemy whose call is due now.
		for (i = 0; i < index.Length; i++) {
			if (index[i] != -1) {
				j = index[i];
				break;
			}
		}
		if (enemy[j] && !enemy[j].GetComponent<EnemyManager>().dead) {
			// Patrol is turned off before the run behaviour is turned on, so only one of them
			// drives the enemy.
			enemy[j].GetComponentInChildren<PatrolBehavior>().enabled = false;
			enemy[j].GetComponentInChildren<MarineTroopHitDownToRun>().enabled = true;
		}

		index[i] = -1;
	}

	void OnGUI() {
		if (deadTexDisplay && deadTex) {
			GUI.color = transparentColor;
			// The same centred, growing overlay as in level 1.
			GUI.DrawTexture (new Rect (-(deadTexSize * 0.5f * Screen.width), -(deadTexSize * 0.5f * Screen.width), Screen.width + deadTexSize * Screen.width, Screen.height + deadTexSize * Screen.width), deadTex);
		} else if (gameOverTexDisplay && gameOverTex) {
			GUI.color = transparentColor;
			GUI.DrawTexture (new Rect (-(deadTexSize * 0.5f * Screen.width), -(deadTexSize * 0.5f * Screen.width), Screen.width + deadTexSize * Screen.width, Screen.height + deadTexSize * Screen.width), gameOverTex);
		}
	}
}
