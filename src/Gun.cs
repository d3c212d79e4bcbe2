using UnityEngine;

/// <summary>
/// One of the player's guns. A shot needs ammo and the pause between shots; it casts a ray from
/// the view, spawns the bullet and hands the hit on to the enemy and the bullet, and ejects a shell.
/// </summary>
public class Gun : MonoBehaviour {

	public int ammo = 10;
	[HideInInspector]
	public bool empty;
	public float fireRate = 1.0f;
	public float bulletSpeed = 200f;
	public GameObject bullet, actionCamBullet, shell;
	public AudioClip fireFX;
	float nextFire;
	Transform view;

	void Awake () {
		view = GameObject.Find("FPSCamera").transform;
	}

	public void Fire () {
		if(ammo <= 0 || Time.time < nextFire)
			return;
		nextFire = Time.time + fireRate;
		ammo--;
		if(ammo == 0)
			empty = true;
		audio.PlayOneShot(fireFX);
		GameObject shellCopy = Instantiate(shell, transform.position, transform.rotation) as GameObject;
		Destroy(shellCopy, 5.0f);

		RaycastHit hit;
		bool rayCast = Physics.Raycast(view.position, view.forward, out hit);
		EnemyManager enemy = rayCast ? hit.transform.root.GetComponent<EnemyManager>() : null;
		// An enemy with no health left (fallen, or frozen for the slow-motion bullet) counts no more hits.
		if(enemy && enemy.health <= 0)
			enemy = null;
		// A bolt-gun head shot on a live enemy is finished by the slow-motion bullet.
		bool actionCam = enemy && hit.collider.tag == "Head" && tag == "M24_Gun";
		GameObject shot = Instantiate(actionCam ? actionCamBullet : bullet, view.position, view.rotation) as GameObject;
		shot.rigidbody.velocity = view.forward * bulletSpeed;
		if(!actionCam)
			Destroy(shot, 2.0f);
		if(!rayCast)
			return;
		if(enemy)
		{
			if(hit.collider.tag == "Head")
				PlayerPrefs.SetInt("HeadShots", PlayerPrefs.GetInt("HeadShots") + 1);
			enemy.GotHit(hit, shot.GetComponentInChildren<Collider>());
		}
		if(actionCam)
			shot.GetComponent<ActionCamBullet>().SetDistance(hit);
		else
			shot.GetComponent<PlayerBullet>().SetDistance(hit, true);
	}
}
