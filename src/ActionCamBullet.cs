/*
 * Runs a slow-motion bullet shot toward the hit that SetDistance supplies. Start slows time
 * fifteenfold. Update adds up the distance moved and fires one-time stages in order: speed up and
 * ease time down after 5 units, create the style camera 6 units short of the target, freeze the
 * bullet and start the ActionCam orbit 2.5 short, then play the hit and the enemy's death.
 * ActionCam calls AddForceAgain after its orbit, and CallKillCam ends the shot one second after
 * impact.
 */
using UnityEngine;

public class ActionCamBullet : MonoBehaviour {

	float targetDistance;
	float distanceCovered;
	float bulletFirstDist;
	bool stopBulletEff;
	bool addforce;
	Vector3 currentPos;
	Vector3 prevPos;
	Vector3 lerpCurrentPos;
	Vector3 lerpPrevPos;
	bool NlerpTime;
	bool enableLerping;
	public GameObject styleCam;
	public GameObject bulletSpark;
	public GameObject hitEffect;
	public AudioClip bulletTimeFX;
	public AudioClip bulletHitFX;
	GameObject style;
	RaycastHit target;
	bool newCam;
	bool dead;
	// Use this for initialization
	void Start () {
		// fixedDeltaTime follows timeScale so physics keeps 0.02 s steps of game time; a timeScale
		// of 1 becomes about 0.0667, with a step of about 0.00133.
		Time.timeScale /= 15.0f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		distanceCovered = 0.0f;
		bulletFirstDist = 5.0f;
		currentPos = transform.position;
		prevPos = transform.position;
		lerpCurrentPos = new Vector3(0.0f,0.0f,0.0f);
		lerpPrevPos = new Vector3(0.0f,0.0f,0.0f);
		newCam = false;
		stopBulletEff = false;
		addforce = false;
		NlerpTime = false;
		enableLerping = false;
		dead = false;
		transform.FindChild("Player Bullet M24 Gun").audio.PlayOneShot(bulletTimeFX);
		GameObject sparks = Instantiate(bulletSpark, new Vector3(transform.position.x,transform.position.y,transform.position.z-2.5f), transform.rotation) as GameObject;
		Destroy(sparks, 2.0f);
	}
	
	void StopBullet(){
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}
	
	void ReleaseBullet(){
		rigidbody.constraints = RigidbodyConstraints.None;
	}
	
	void NegativeTimeLerp(float distanceToTarget){
		lerpCurrentPos = transform.position;
		float realTimeScale;
		float stepLength = Vector3.Distance(lerpPrevPos, lerpCurrentPos); 
		if(stepLength >= distanceToTarget){
			stepLength = 0;
		}
		// realTimeScale shrinks as the step nears the remaining distance; with 10 units left, a
		// 1-unit step and timeScale 1.333, it is 0.9, giving (1.003)*0.9+0.33, about 1.233, as
		// time eases toward 0.33.
		realTimeScale = (distanceToTarget-stepLength)/distanceToTarget;
		Time.timeScale = (Time.timeScale - 0.33f)*realTimeScale + 0.33f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		lerpPrevPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		currentPos = transform.position;
		distanceCovered+=Vector3.Distance(currentPos,prevPos);
		// Multiplying the Start value of 1/15 by 20 gives about 1.333 when timeScale began at 1.
		if(distanceCovered >= bulletFirstDist && !enableLerping){
			Time.timeScale *= 20.0f;
			Time.fixedDeltaTime = 0.02f *Time.timeScale;
			enableLerping = true;
			lerpPrevPos = prevPos;
			NlerpTime = true;
		}
		if(distanceCovered >= targetDistance-2.5f && !stopBulletEff){
			StopBullet();
			stopBulletEff = true;
			NlerpTime = false;
			gameObject.GetComponentInChildren<ActionCam>().SetRotate(true);
		}
		if(distanceCovered >= targetDistance-6 && !newCam){
			NewCam();
			newCam = true;
		}
		if(distanceCovered >= targetDistance && !dead){
			transform.FindChild("Player Bullet M24 Gun").audio.PlayOneShot(bulletHitFX);
			// The effect sits 0.5 below the recorded hit point; the death call and the shake rely
			// on target and style, which SetDistance and NewCam set earlier.
			GameObject effect = Instantiate(hitEffect, new Vector3(target.point.x,target.point.y-0.5f,target.point.z), transform.rotation) as GameObject;
			Destroy(effect, 2.0f);
			target.transform.root.GetComponent<EnemyManager>().PlayDeathAnim();
			dead = true;
			style.GetComponent<CameraShake>().Shake();
			Invoke("CallKillCam", 1.0f);
		}else{
			prevPos = transform.position;
		}
		if(NlerpTime){
			// Measures the remaining distance to the stop point, which is 2.5 units short of the
			// target.
			NegativeTimeLerp(targetDistance-distanceCovered-2.5f);
			if(Time.timeScale <= 0.33f){
				NlerpTime = false;
			}
		}
		if(addforce){
			// Pushes on every frame after AddForceAgain, until CallKillCam disables this
			// component.
			rigidbody.AddForce(transform.forward*1000);
		}
	}
	
	public void SetDistance(RaycastHit hit){
		targetDistance = hit.distance;
		target = hit;
	}
	
	void CallKillCam(){
		gameObject.GetComponentInChildren<ActionCam>().KillCam(style);
		enabled = false;
	}
	
	public void AddForceAgain(){
		ReleaseBullet();
		addforce = true;
		StyleCamActive();
	}
	
	public void StyleCamActive(){
		style.camera.enabled = true;
	}
	
	void NewCam(){
		// The tagged camera's local position is placed relative to this bullet, and its world
		// forward then replaces the spawned rotation; the camera stays off until StyleCamActive.
		style = Instantiate(styleCam, transform.TransformPoint(GameObject.FindWithTag("Player_Bullet_Camera").transform.localPosition), GameObject.FindWithTag("Player_Bullet_Camera").transform.localRotation) as GameObject;
		style.camera.enabled = false;
		style.transform.forward = GameObject.FindWithTag("Player_Bullet_Camera").transform.forward;
	}
}
