using UnityEngine;

/// <summary>
/// Walks the enemy between its patrol points with its walk animation while enabled; it is switched
/// off once the enemy is roused or killed.
/// </summary>
public class PatrolBehavior : MonoBehaviour {

	public Transform[] patrolPoints;
	public float walkSpeed = 1.5f;
	public AnimationClip walkAnim;
	int currentPoint;

	void Update () {
		if(patrolPoints.Length == 0)
			return;
		Vector3 target = patrolPoints[currentPoint].position;
		// The point's height is ignored, so the enemy keeps to its own ground.
		target.y = transform.position.y;
		animation.CrossFade(walkAnim.name, 0.3f);
		transform.LookAt(target);
		transform.position = Vector3.MoveTowards(transform.position, target, walkSpeed * Time.deltaTime);
		if(Vector3.Distance(transform.position, target) < 0.1f)
			currentPoint = (currentPoint + 1) % patrolPoints.Length;
	}
}
