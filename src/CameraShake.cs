/*
 * Shakes the object for a short time after Shake is called, jittering its position and rotation
 * around the pose recorded at that call.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

    private Vector3 originPosition;
    private Quaternion originRotation;
    private float shake_intensity = 0;
    private float shake_decay = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        
        if (shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            // Each quaternion component moves by up to 0.2 × intensity.
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            // The decay is per frame: 0.01 drops by 0.0002 on each Update, so the shake lasts
            // about 50 frames, however long those frames take.
            shake_intensity -= shake_decay;
        }
	}

    public void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = .01f;
        shake_decay = 0.0002f;
    }
}
