/*
 * Fires a bullet from bulletPosition toward the Player, or toward CameraShifter when no Player
 * exists, and destroys it after bulletLifeTime.
 */
using UnityEngine;

public class BulletFireScript : MonoBehaviour {
	
	[HideInInspector]
	public Transform player;
	
	public GameObject bullet;
	
	public GameObject bulletPosition;
	
	public int bulletSpeed;
	
	public float bulletLifeTime;
	
	float bulletStartPosition;

	bool causeDamage;

	GameObject cameraShifter;

	GameObject gamePlayManager;

	public int playerDamage;
	// Use this for initialization
	void Start () 
	{
		cameraShifter = GameObject.Find("CameraShifter");
		gamePlayManager = GameObject.Find("GamePlayManager");
		player = GameObject.Find("Player").transform;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BulletFire()
	{
		GameObject newBullet = Instantiate(bullet,bulletPosition.transform.position,  bulletPosition.transform.rotation) as GameObject;	
		
		
		// The force below is applied in world space, so this 90° turn about Y changes only how the
		// bullet faces.
		newBullet.transform.Rotate(0, 90 ,0);
		
		Vector3 moveBullet;
		if(GameObject.Find("Player") != null)
		{
			 causeDamage = true;
			 moveBullet = (GameObject.Find("Player").transform.position) - newBullet.transform.position;
		}
		else
		{
			causeDamage = false;
			moveBullet = cameraShifter.transform.position - newBullet.transform.position;
		}

		// With ints, Random.Range excludes 3, so one of three aims is picked: 1.5 off on world x,
		// 1.5 lower, or unchanged.
		int random = Random.Range(0, 3);
		switch(random)
		{
		case 0:
			moveBullet.x -= 1.5f;
			break;
		case 1:
			moveBullet.y -=1.5f;
			break;
		case 2:
			moveBullet.y = moveBullet.y;
			break;
		default:
			Debug.Log("Oops");
			break;
		}
		// The offset is not normalized, so the force grows with distance: 10 units at bulletSpeed
		// 50 gives 500.
		newBullet.rigidbody.AddForce(moveBullet * bulletSpeed);

		Destroy(newBullet.gameObject, bulletLifeTime);
	}
}
