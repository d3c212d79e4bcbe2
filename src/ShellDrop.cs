/*
 * On each collision, plays a random clip from Sounds and spawns ParticleHit, which is removed
 * after 3 s.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class ShellDrop : MonoBehaviour 
{
	AudioSource audiosource;
	
	public GameObject ParticleHit;
	
	public AudioClip[] Sounds;
    void Start()
    {
		// audiosource stays null when there are no clips, which keeps Update and collisions
		// silent.
		if(audio && Sounds!=null && Sounds.Length>0)
		{
			audiosource=audio;
		}
    }
	
	
	void Update()
    {
		if(audiosource!=null && Sounds!=null && Sounds.Length>0)
		{
			// The pitch follows timeScale so slow motion sounds slowed, but it never drops below
			// 0.5.
			audiosource.pitch=Time.timeScale;
			if(audiosource.pitch<0.5)
			audiosource.pitch=0.5f;
		}
    }

    void OnCollisionEnter(Collision collision)
    {
		if(audiosource!=null && Sounds!=null && Sounds.Length>0)
		{
			audiosource.PlayOneShot(Sounds[Random.Range(0,Sounds.Length)]);
		}
		if(ParticleHit)
		{
			GameObject Particle=(GameObject)Instantiate(ParticleHit,transform.position,transform.rotation);
			Destroy(Particle,3f);
		}
    }
	
}
