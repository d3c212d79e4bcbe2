/*
 * Keeps an enemy's health and turns bullet hits into damage, death or alerting. GotHit scores each
 * hit by the struck collider's tag and stores it, so FreezeAnim, UnFreezeAnim and PlayDeathAnim
 * act on the hit transform's animation. A gun headshot only freezes the enemy, and its death plays
 * when ActionCamBullet calls PlayDeathAnim at impact. Other kills play the death here.
 * ActivateAttack schedules Attack 2.5 s later, which switches on MarineTroopHitDownToRun.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {
	
	[HideInInspector]
	public int health = 100;

	public AnimationClip death;

	[HideInInspector]
	public ActivationCodeHitDown activateAttack;

	[HideInInspector]public MarineTroopHitDownToRun marine;
	
	RaycastHit target;

	[HideInInspector]
	public bool dead;
	
	public int m24_GunDamage = 50;
	public int m24_SemiDamage = 30;
	// Use this for initialization
	void Start () {
		activateAttack = GetComponentInChildren<ActivationCodeHitDown>();
		marine = GetComponentInChildren<MarineTroopHitDownToRun>();
		// Resets values set out of range in the inspector: gun damage must lie in 10..100, semi
		// damage in 5..50.
		if(m24_GunDamage > 100 || m24_GunDamage < 10)
		{
			m24_GunDamage = 50;
		}
		if(m24_SemiDamage > 50 || m24_SemiDamage < 5)
		{
			m24_SemiDamage = 30;
		}
		dead = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FreezeAnim(){
		foreach(AnimationState state in target.transform.animation)	{
			if(state.enabled){
				state.speed= 0.0f;	         
			}
		}
	}
	
	void UnFreezeAnim(){
		foreach(AnimationState state in target.transform.animation)	{
			state.speed = 1.0f;
		}
	}
	
	public void PlayDeathAnim(){
		UnFreezeAnim();
		target.transform.animation.Play("Death", PlayMode.StopAll);
		dead = true;
		// Counts the kill in PlayerPrefs; the object is removed 5 s later.
		PlayerPrefs.SetInt("TotalKills", PlayerPrefs.GetInt("TotalKills")+1);
		Destroy(gameObject, 5.0f);
	}
	
	public void GotHit(RaycastHit hit, Collider bullet){
		// A fallen enemy takes no more hits: it is not roused, hurt or killed again.
		if(dead)
			return;
		target = hit;
		// Any non-head hit rouses the enemy into running, unless the marine behavior is already
		// on.
		if(marine.enabled == false && hit.collider.tag != "Head")
			activateAttack.enabled = true;
		switch(hit.collider.tag){
			case "Body":
			{
				// Body, arm and leg hits only hurt objects tagged Terrorist; with the defaults a
				// gun body hit takes 50, so two hits kill from 100.
				if(hit.transform.tag == "Terrorist"){
					if(bullet.tag=="Player_Bullet_Gun" && health > 0){
						health-=m24_GunDamage;
					}else if(bullet.tag=="Player_Bullet_Semi" && health > 0){
						health-=m24_SemiDamage;
					}
				}
				break;
			}
			case "Head":
			{
				health = 0;
				if(bullet.tag=="Player_Bullet_Gun"){
					hit.transform.gameObject.GetComponent<PatrolBehavior>().enabled = false;
					hit.transform.gameObject.GetComponent<ActivationCodeHitDown>().enabled = false;
					hit.transform.gameObject.GetComponent<MarineTroopHitDownToRun>().enabled = false;
					FreezeAnim();
				}
				break;
			}
			case "Arm":
			{
				if(hit.transform.tag == "Terrorist"){
					if(bullet.tag=="Player_Bullet_Gun" && health > 0){
						// Integer division halves the damage: semi damage of 30 gives 15, so seven
						// such hits take 100 to -5, which is clamped to 0.
						health-=(m24_GunDamage/2);
					}else if(bullet.tag=="Player_Bullet_Semi" && health > 0){
						health-=(m24_SemiDamage/2);
					}
				}
				break;
			}
			case "Leg":
			{
				if(hit.transform.tag == "Terrorist"){
					if(bullet.tag=="Player_Bullet_Gun" && health > 0){
						health-=(m24_GunDamage/2);
					}else if(bullet.tag=="Player_Bullet_Semi" && health > 0){
						health-=(m24_SemiDamage/2);
					}
				}
				break;
			}
			default:
				break;
		}
		if(health < 0){
			health = 0; 
		}
		if(health == 0){
			// A gun headshot skips the death here; the enemy stays frozen until ActionCamBullet
			// calls PlayDeathAnim.
			if(hit.collider.tag!="Head" || bullet.tag=="Player_Bullet_Semi"){
				hit.transform.gameObject.GetComponent<PatrolBehavior>().enabled = false;
				hit.transform.gameObject.GetComponent<ActivationCodeHitDown>().enabled = false;
				hit.transform.gameObject.GetComponent<MarineTroopHitDownToRun>().enabled = false;
				PlayDeathAnim();
			}
		}
	}
	
	public void ActivateAttack()
	{
		if((marine.enabled == false) && (dead == false)){
			Invoke("Attack", 2.5f);
		}
	}
	
	void Attack()
	{
		// An enemy killed (or frozen for the slow-motion bullet) while the attack waited stays down.
		if(health <= 0)
			return;
		marine.enabled = true;
		GetComponentInChildren<PatrolBehavior>().enabled = false;
	}
}
