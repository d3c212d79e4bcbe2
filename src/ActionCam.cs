/*
 * Hands the view from the FPSCamera and GunView cameras to this camera for a bullet shot, then
 * hands it back. Start records both cameras' enabled flags and moves the audio listener here. Once
 * ActionCamBullet calls SetRotate(true), FixedUpdate orbits this camera around the bullet and ends
 * by calling AddForceAgain. KillCam, called from the bullet's CallKillCam, restores the flags, the
 * listener and the time settings.
 */
using UnityEngine;

public class ActionCam : MonoBehaviour {

	Camera FPSCam;
	Camera gunView;
	bool FPSCamVal;
	bool gunViewVal;
	float distance;
	bool rotate;
	float rotDist;
	// Use this for initialization
	void Start () {
		if(FPSCam.gameObject.GetComponent<AudioListener>().enabled){
			FPSCam.gameObject.GetComponent<AudioListener>().enabled = false;
			gameObject.GetComponent<AudioListener>().enabled = true;
		}
		FPSCamVal = FPSCam.enabled;
		gunViewVal = gunView.enabled;
		FPSCam.enabled = false;
		gunView.enabled = false;
		camera.enabled = true;
		distance = 0.0f;
		rotate = false;
		rotDist = 0.05f;
	}
	
	/// <summary>
	/// Runs before Start, so both cameras are found before Start reads them.
	/// </summary>
	void Awake(){
		FPSCam = GameObject.Find("FPSCamera").camera;	
		gunView = GameObject.Find("GunView").camera;
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate(){
		if(rotate){
			Rotate();
		}
	}
	
	void Rotate(){
		transform.Translate(new Vector3(rotDist*3, 0, -rotDist*2)*Time.deltaTime);
		transform.LookAt(transform.root);
		distance += rotDist;
		// rotDist is 0.05, so the orbit ends at 7.5, after 150 fixed steps.
		if(distance >= rotDist*150){
			rotate = false;
			transform.root.GetComponent<ActionCamBullet>().AddForceAgain();
			camera.enabled = false;
		}
		
	}
	
	public void SetRotate(bool rot){
		rotate = rot;
	}
	
	public void KillCam(GameObject style){
		if(gameObject.GetComponent<AudioListener>().enabled){
			gameObject.GetComponent<AudioListener>().enabled = false;
			FPSCam.gameObject.GetComponent<AudioListener>().enabled = true;
		}
		style.camera.enabled = false;
		FPSCam.enabled = FPSCamVal;
		gunView.enabled = gunViewVal;
		Time.timeScale = 1.0f;
		Time.fixedDeltaTime = 0.02f;
		Destroy(gameObject.transform.root.gameObject, 0.1f);
		Destroy(style, 0.1f);
	}
}
