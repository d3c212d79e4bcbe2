/*
 * Makes an enemy wander: it picks random targets, turns toward them smoothly and moves at Speed.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public Transform Myself;
    public AudioClip[] footstepSound;
	
    public Vector3 targetPosition;
	
	public int timethink;
	
	public float Speed=3f;
	
    void Start()
    {
        Myself.animation.CrossFade("Run", 0.3f);
    }

    void Update()
    {
        Myself.animation.CrossFade("Run", 0.3f);
        // timethink counts frames, not seconds: a new target, with x and z from -200 to 199, comes
        // every 100 to 499 frames.
        if (timethink <= 0)
        {
            targetPosition = new Vector3(Random.Range(-200, 200), 0 , Random.Range(-200, 200));
            timethink = Random.Range(100 , 500);
        }
        else
        {
            timethink--;
        }

        // Copying the height keeps turning and movement horizontal.
        targetPosition.y = transform.position.y;
        Quaternion rotate = Quaternion.LookRotation((targetPosition - transform.position).normalized);
        transform.rotation = Quaternion.Lerp(transform.rotation, rotate, Time.deltaTime * 5);
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * Speed);
    }
}
