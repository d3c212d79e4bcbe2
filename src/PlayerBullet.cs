/*
 * Spawns one hit effect when the bullet has travelled as far as a stored raycast hit. SetDistance
 * stores that hit. Each frame Update measures the straight-line distance from the start point, and
 * once it reaches the hit distance on an object whose root is tagged Enemy, it spawns headHit or
 * otherHit for two seconds.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour {

	public GameObject headHit, otherHit;
	Vector3 initialPos, currentPos;
	
	RaycastHit target;
	float distanceCovered;

	void Start ()
	{
		initialPos = transform.position;
		currentPos = transform.position;
		distanceCovered = 0;

		// castHit is left alone here, so a SetDistance call made right after spawning is kept.
		targetHit = false;
	}
	bool targetHit, castHit;
	
	// Update is called once per frame
	void Update () 
	{
		currentPos = transform.position;
		distanceCovered = Vector3.Distance (currentPos, initialPos);

		if(castHit)
		{
	        if (target.transform.root.tag == "Enemy") 
	        {
	            if (distanceCovered >= target.distance) 
				{
					#region Particle Instantiate
					if(!targetHit)
					{
						// Picks the effect from the struck collider's own tag, not the root's.
						if( target.collider.tag == "Head")
						{
							GameObject clone = (GameObject) Instantiate(headHit, transform.position, transform.rotation);
							Destroy(clone, 2.0f);
						}
						else
						{
							GameObject clone = (GameObject) Instantiate(otherHit,transform.position, transform.rotation);
							Destroy(clone,2.0f);
						}
						targetHit = true;
					}
					#endregion
	                // Clearing castHit stops further checks.
	                castHit = false;
	           	}
	        }
		}
	}
	public void SetDistance(RaycastHit hit, bool rayCast)
	{
	    target = hit;
	    castHit = rayCast;
	}
}
