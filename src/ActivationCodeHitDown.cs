/*
 * Makes an enemy run to destinationPoint, then hands control to its MarineTroopHitDownToRun. Start
 * asks each listed EnemyManager to schedule its attack. Each Update stops patrolling, plays the
 * run clip, faces the point and steps toward it. Within 0.3 units it enables the marine script and
 * turns itself off. EnemyManager enables this script when a non-head hit rouses the enemy.
 */
using UnityEngine;

public class ActivationCodeHitDown : MonoBehaviour {
	
	
	
	public PatrolBehavior PatrolBehaviorVar;
	
	public MarineTroopHitDownToRun TestingAI_stand_var;
	
	public Transform destinationPoint;

	public float patrolWalkSpeed;

	public AnimationClip runAnim;
	
	public bool manuallyActivated;

	[HideInInspector]
	public bool activate;

	public EnemyManager[] enemiesAffected;
	
	Vector3 GetCurrentDestination()
	{
		return destinationPoint.position;
		
	}
	// Use this for initialization
	void Start () {
		EnemyAttack();
	}
	
	// Update is called once per frame
	void Update () {
		resumeAnimation();
		if(PatrolBehaviorVar != null)
		PatrolBehaviorVar.enabled = false;

		rigidbody.constraints = RigidbodyConstraints.None;
		
		animation.CrossFade(runAnim.name, 0.2f, PlayMode.StopAll);
		
		Vector3 currentDestination = GetCurrentDestination();
		
		// The full offset, height included, becomes the facing, so Translate then moves straight
		// at the point.
		transform.forward = currentDestination - transform.position;
		
		transform.Translate(Vector3.forward * patrolWalkSpeed * Time.deltaTime);  
		
		if((GetCurrentDestination() - transform.position).magnitude < 0.3f)
		{
			TestingAI_stand_var.enabled = true;
			if(manuallyActivated)
			{
				TestingAI_stand_var.instantiateEnemyFunction();
			}
			enabled = false;
		}
	}

	void pauseAnimation()
	{
		animation[runAnim.name].speed = 0;
	}
	
	void resumeAnimation()
	{
		if(animation[runAnim.name].speed == 0)
			animation[runAnim.name].speed = 1;
		
	}
	
	void EnemyAttack()
	{
		for(int i = 0; i < enemiesAffected.Length; i++)
		{
			if(enemiesAffected[i])
				enemiesAffected[i].ActivateAttack();
		}
	}
}
