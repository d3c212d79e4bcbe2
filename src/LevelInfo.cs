using UnityEngine;

public class LevelInfo : MonoBehaviour {

	public GUISkin gamePlaySkin;
	public Texture2D levelInfoBox;
	private Color transparentColor;
	private Color normalColor;
	private string infoContent;
	private float xPos;
	private float boxSize;
	private float headingYPos;
	private float contentYPos;
	private bool showInfo;
	private bool xPosReached;
	// Use this for initialization
	void Start () {
		transparentColor = new Color (1f, 1f, 1f, 0.5f);
		normalColor = new Color (1f, 1f, 1f, 1f);
		xPos = 0.5f;
		boxSize = 0.2f;
		headingYPos = 0.355f;
		contentYPos = 0.4f;
		// Integer division: a screen 1200 pixels wide gives a heading size of 20 and a body size
		// of 16.
		gamePlaySkin.customStyles [7].fontSize = Screen.width * 1 / 60;
		gamePlaySkin.customStyles [9].fontSize = Screen.width * 1 / 75;
		xPosReached = false;
		showInfo = true;

		// Scenes 1 to 3 get their own text and layout. Any other index leaves infoContent null and
		// keeps the default sizes.
		switch (Application.loadedLevel) {
		case 1:
			infoContent = "The bar below health bar shows the amount of time for your steady aim. \nYour target time for this level is 90 seconds. \nThe amount of time you save will be added to the remaining steady aim time for the \nnext level. \nEliminate the terrorists but beware that the terrorists on the top have direct access to \nalarm. \nHeadshots would be a good idea.";
			boxSize = 0.35f;
			headingYPos = 0.357f;
			contentYPos = 0.41f;
			break;
		case 2:
			infoContent = "Eliminate the Terrorists and clear the area. \nYour target time for this level is 60 seconds. \nCAUTION: Hitting an enemy anywhere other than head will trigger all of them one by \none after fixed intervals \nHeadshots would be a good idea.";
			boxSize = 0.25f;
			headingYPos = 0.351f;
			contentYPos = 0.410f;
			break;
		case 3:
			infoContent = "This is the final level. \nEliminate all the remaining Terrorists within 60 seconds. \nCAUTION: Hitting the enemies anywhere other than Head will trigger all of them one by \none after fixed intervals. \nHeadshots would be a good idea.";
			boxSize = 0.25f;
			headingYPos = 0.351f;
			contentYPos = 0.400f;
			break;
		default:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!xPosReached && showInfo) { 
			// This eases about 10% of the way toward -0.2 each frame, so 0.5 goes to 0.43, then
			// 0.367, and so on. It passes 0 after about 12 frames, and the panel then stops just
			// short of the left edge.
			xPos = Mathf.Lerp (xPos, -0.2f, 0.099999994f);
			if (xPos <= 0f) {
				xPosReached = true;
			}
		}
	}

	void OnGUI() {
		GUI.skin = gamePlaySkin;
		GUI.depth = -1;
		GUI.color = transparentColor;
		if (showInfo) {
			// The x position is -width*xPos, so at xPos 0.5 the half-screen-wide box starts fully
			// off-screen to the left.
			GUI.DrawTexture (new Rect (-Screen.width * xPos, Screen.height * 0.35f, Screen.width * 0.5f, Screen.height * boxSize), levelInfoBox);
		}
		if (showInfo && xPosReached) {
			GUI.Label (new Rect (Screen.width * 0.215f, Screen.height * headingYPos, Screen.width * 0.1f, Screen.height * 0.1f), "LEVEL INFO", gamePlaySkin.customStyles[7]);
			GUI.Label (new Rect (Screen.width * 0.01f, Screen.height * contentYPos, Screen.width * 0.48f, Screen.height * 0.2f), infoContent, gamePlaySkin.customStyles[9]);
			if (Input.GetKeyDown (KeyCode.I) || GUI.Button (new Rect (Screen.width * 0.005f, Screen.height * 0.325f,  Screen.width * 0.03125f, Screen.height * 0.05f), string.Empty, gamePlaySkin.customStyles[8])) {
				showInfo = false;
				Time.timeScale = 1f;
				// This keeps the physics step in proportion to the time scale: 0.02 s at a scale
				// of 1.
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				gameObject.GetComponent<GameManager> ().infoStop = false;
				gameObject.GetComponent<GameManager> ().UnblockInput ();
			}
		}
	}
}
