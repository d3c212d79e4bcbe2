using UnityEngine;

public class RagdollForce : MonoBehaviour {

	public Vector3 startingVelocity = Vector3.zero;
	// Use this for initialization
	void Start () {
		// Every child rigidbody gets the same velocity, so the ragdoll starts moving as one body.
		foreach(Rigidbody rigidbody in gameObject.GetComponentsInChildren<Rigidbody>()){
			rigidbody.velocity = startingVelocity;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
