/*
 * Drives one enemy each frame according to enemyType. Mafia stay in place and switch between
 * firing and cover. Terroristists and bosses walk to waypoint transforms and fight once they reach
 * one. Start sets animation modes and schedules InitialMove after 5 seconds, which starts
 * changePosition on a repeating timer. changePosition picks the next waypoint index and clears
 * nextPointReached, and Update then walks toward that point until it is within 1 unit. Shooting
 * goes through Attack, where the fire flag allows one shot per fireRate seconds, and cover is a
 * flag flipped by delayed takeCoverTrue and takeCoverFalse calls.
 */
using UnityEngine;
using System.Collections;

public class MarineTroopHitDownToRun : MonoBehaviour {

	/// <summary>
	/// Chooses which branch of Update runs.
	/// </summary>
	public enum Enemies{
	mafia,
	terrorist,
	boss
	};

	public enum Axis { X, Y, Z }
	public Enemies enemyType;
	public Axis bulletAxis = new Axis();

	/// <summary>
	/// Cleared by each shot and set again by fireAgain.
	/// </summary>
	bool fire = true;
	public float fireRate = 1f;
	public int zombieActivationDistance = 30;
	public Transform player;
	public AnimationClip ReloadAnim, moveAnim, attackAnim, idleAnim;
	public bool attack;
	public Transform model;
	Transform _me;
	float localSpeed = 5f;
	float damage = 0.5f;
	float tempspeed;
	bool isZombieHit;
	bool isZombieRun;
	public static bool isZombieHitPlayer; 
	/// <summary>
	/// Static, so all instances share this value.
	/// </summary>
	public static float playerHealth = 1000f;
	public bool isDrawBloodTexture;
	public static bool isEnemyHitDown;
	bool isEnemyReloadComplete;
	float time;
	float alpha;
	bool takeCover;
	public GameObject flame;
	public Transform flamePos;
	public AnimationClip takeCoverAnim;

	public GameObject PlayerForHealth;

	public bool coverBehavior;
	bool attackStarted;
	bool moveNextPoint;
	bool nextPointReached;

	/// <summary>
	/// Index into terroristPoints for terrorists and into bossPoints for bosses, both set by
	/// changePosition.
	/// </summary>
	int randomPoint;
	bool forward;
	bool reverse;
	float bossTime;


	public Transform[] terroristPoints;
	public Transform[] bossPoints;
	public AnimationClip runAnimation;

	public void instantiateEnemyFunction(){
	}

	void Start () {
		tempspeed = localSpeed;
		nextPointReached = true;
		// An assigned _me is kept; otherwise this object's own transform is used.
		if(!_me){
			_me = transform;
		}

		model.animation[moveAnim.name].wrapMode = WrapMode.Loop;

		model.animation.Stop(attackAnim.name);
		model.animation[attackAnim.name].wrapMode = WrapMode.Once;

		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
		animation[attackAnim.name].speed = 2;

		gameObject.GetComponent<ActivationCodeHitDown>().enabled = false;

		forward = false;
		reverse = false;
		nextPointReached = true;

		takeCover = false;
		// Until InitialMove runs, nextPointReached stays true, so terrorists and bosses fight
		// where they stand.
		Invoke("InitialMove",5);

		bossTime = Time.time;
	}

	void InitialMove(){
		randomPoint = 0;
		nextPointReached = false;
		// First call comes 10 seconds from now, then one every 7 seconds.
		InvokeRepeating("changePosition",10,7);
		forward = true;
	}

	void changePosition(){
		// Walks the points back and forth without repeating an end point; with 3 points the index
		// goes 0,1,2,1,0,1,2, and with 2 points it goes 0,1,0,1.
		if(forward && randomPoint < terroristPoints.Length)
		{
			if(terroristPoints.Length != 1)
			randomPoint ++;

			if(randomPoint == terroristPoints.Length){
				randomPoint --;
				forward = false;
				reverse = true;
			}
		}


		// Also runs in the same call right after a turn at the far end: with 3 points the index
		// goes 3, back to 2, then to 1.
		if(reverse && randomPoint >= 0)
		{
			randomPoint --;

			if(randomPoint <0 ){
				randomPoint += 2;
				forward = true;
				reverse = false;
			}
		}
	

	// With zero or one point there is nowhere to walk, so each call flips cover instead.
	if(terroristPoints.Length == 1 || terroristPoints.Length == 0)
		takeCover = !takeCover;
	else
		nextPointReached = false;
	}


	void Spark(){
		GameObject flameCopy = (GameObject)Instantiate(flame, flamePos.transform.position,flamePos.transform.rotation);
		Destroy(flameCopy,0.09f);
	}

	void pauseAnimation(){
		animation[attackAnim.name].speed = 0;
		animation[takeCoverAnim.name].speed = 0;
	}

	void resumeAnimation(){
		if(animation[attackAnim.name].speed == 0){
			animation[attackAnim.name].speed = 2;
			animation[takeCoverAnim.name].speed = 1;
		}
	}

	void Update () {
		resumeAnimation();
		switch (enemyType)
		{
		case Enemies.mafia:
			if(coverBehavior)
			{
				if(takeCover)
				{
					takeCoverAnimation();
					localSpeed = 0;
					rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					Invoke("takeCoverFalse",3);
				}
				else{
					localSpeed = 0f;
					Attack ();
					rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					Invoke("takeCoverTrue",3);
				}
			}
			else{
					localSpeed = 0f;
					Attack ();
					rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			}
		break;

		case Enemies.terrorist:
			// The length check short-circuits, so an empty array never gets indexed and the enemy
			// counts as already arrived.
			if(terroristPoints.Length == 0 || Vector3.Distance (transform.position, terroristPoints[randomPoint].position) <= 1f)
			{
				nextPointReached = true;
			}

			if(nextPointReached)
			{
				localSpeed = 0f;
				if(coverBehavior)
				{
					if(takeCover)
					{
						takeCoverAnimation();
						localSpeed = 0;
						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						// The guard keeps only one pending call, so cover lasts a random 2 to 4
						// seconds.
						if(!IsInvoking("takeCoverFalse"))
							Invoke("takeCoverFalse",Random.Range(2f,4f));
					}
					else{
						localSpeed = 0f;
						Attack ();
						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					}
				}
				else{
					localSpeed = 0f;
					Attack ();
					rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				}

			}

			else
			{
				// Faces the target and moves 10 units per second along its own forward axis.
				transform.forward = terroristPoints[randomPoint].position - transform.position;
				transform.Translate(Vector3.forward * 10f * Time.deltaTime);
				animation.CrossFade(runAnimation.name,0.3f,PlayMode.StopAll);
				// Sets cover in advance, so on arrival an enemy with coverBehavior starts in
				// cover.
				takeCoverTrue ();
			}
		break;

		case Enemies.boss:
				if(Vector3.Distance (transform.position, bossPoints[randomPoint].position) <= 1f)
				{
					nextPointReached = true;
				}

				if(nextPointReached)
				{
					localSpeed = 0f;
					if(coverBehavior)
					{
						if(takeCover)
						{
							takeCoverAnimation();
							localSpeed = 0;
							rigidbody.constraints = RigidbodyConstraints.FreezeAll;
							Invoke("takeCoverFalse",3);
						}
						else{
							localSpeed = 0f;
							Attack ();
							rigidbody.constraints = RigidbodyConstraints.FreezeAll;
							Invoke("takeCoverTrue",3);
						}
					}
					else{
						localSpeed = 0f;
						Attack ();
						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					}
				}

				else
				{
					transform.forward = bossPoints[randomPoint].position - transform.position;
					// Bosses move three times as fast as terrorists.
					transform.Translate(Vector3.forward * 30f * Time.deltaTime);
					animation.CrossFade(runAnimation.name,0.3f,PlayMode.StopAll);
				}
			break;
		}
	}

	void moveToNextPoint(){
		moveNextPoint = false;
	}

	void takeCoverAnimation(){
		model.animation.Play(takeCoverAnim.name,PlayMode.StopAll);
		transform.LookAt(player.position);
	}

	void takeCoverTrue(){
		takeCover = true;
	}

	void takeCoverFalse(){
		takeCover = false;
	}

	void Attack(){

		// Turns toward the player at a rate scaled by frame time, then clears pitch and roll so
		// only yaw remains.
		_me.rotation = Quaternion.Slerp (_me.rotation, Quaternion.LookRotation (player.position - _me.position), Time.deltaTime * 9);
		_me.eulerAngles = new Vector3 (0, _me.eulerAngles.y, 0);

		// Needs a BulletFireScript on the same object; Invoke then blocks further shots for
		// fireRate seconds.
		if (gameObject.GetComponent<BulletFireScript> () != null && fire) {
			animation.Play (attackAnim.name); 
			Spark ();
			gameObject.GetComponent<BulletFireScript> ().BulletFire ();
			fire = false;
			Invoke ("fireAgain", fireRate);
		}
	}

	void fireAgain(){
		fire = true;
	}

	/// <summary>
	/// Waits 0.6 seconds, cross-fades to the attack clip, adds a flash 0.09 seconds later, then
	/// waits for the clip's length.
	/// </summary>
	IEnumerator AttackAnimation(){
		yield return new WaitForSeconds(0.6f);
		animation.CrossFade(attackAnim.name);
		Invoke("Spark",0.09f);
		yield return new WaitForSeconds(animation[attackAnim.name].length);
	}
}
