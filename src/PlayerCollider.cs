using UnityEngine;

public class PlayerCollider : MonoBehaviour {
	public PlayerManager playerManager;
	// Use this for initialization
	void Start () {
		// PlayerManager is taken from the root, so this collider must sit in that hierarchy.
		playerManager = gameObject.transform.root.GetComponent<PlayerManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Terrorist_Bullet")
		    playerManager.GotHit(other);
	}
}
