/*
 * Holds the player's health and draws it with the ammo count and a hurt overlay using the
 * immediate-mode GUI. Awake finds the two tagged guns. Update copies their empty flags, eases the
 * bar width toward health, fades the overlay and reads ammo from GunHanddle. GotHit is where
 * damage comes in: it takes off health by bullet tag, plays sounds and restarts the overlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour {
	public int						playerHealth = 100;
	public 	int						terroristBulletDamage = 5;
	private int						ammo;
	[HideInInspector]
	public	 bool					m24_Gun_Empty;
	[HideInInspector]
	public	 bool					m24_Semi_Empty;
	private	 bool					hurt;
	public 	 Texture2D				healthTex, criticalHealthTex,textureBG, hurtTex
							  ,	plus;
	public	GUISkin					gamePlaySkin;
	public	AudioClip				bulletHitFX, lowHealthFX;	
	private float					hurtTexAlpha, healthTexWidth;
	private	Color					hurtTexColor, originalColor;
	private Gun					    m24_Gun, m24_Semi;
	private static Dictionary<string,int> dm;

	void Start () {
		// Values outside 25 to 100 become 100, so 150 or 20 both start at 100.
		if(playerHealth >100 || playerHealth < 25)
			playerHealth = 100;
		healthTexWidth = 1f;
		m24_Gun_Empty = false;
		m24_Semi_Empty = false;
		hurt = false;
		audio.volume = 1.0f;
		hurtTexAlpha = 1.5f;
		// Integer arithmetic: a width of 1920 gives size 38 here and 25 for style 5.
		gamePlaySkin.label.fontSize = Screen.width * 1/50;
		gamePlaySkin.customStyles[5].fontSize = Screen.width * 1/75;
		// Alpha starts above 1, so the fade takes longer to fall below full opacity.
		hurtTexColor = new Color(1, 1, 1, hurtTexAlpha);
		originalColor = new Color(1, 1, 1, 1);
	}

	void Awake ()
	{
		m24_Gun = GameObject.FindGameObjectWithTag("M24_Gun").GetComponent<Gun>();
		m24_Semi = GameObject.FindGameObjectWithTag("M24_Semi").GetComponent<Gun>();
	}
	// Update is called once per frame
	void Update () {
		// The flags are only ever set here, never cleared.
		if(m24_Gun.empty == true)
			m24_Gun_Empty = true;
		
		if(m24_Semi.empty == true)
			m24_Semi_Empty = true;
		
		// Moves a tenth of the way each frame: at health 80 and width 1, the next width is 0.98.
		healthTexWidth = Mathf.Lerp(healthTexWidth,playerHealth/100f,0.099999994f);
		if(hurt)
			HurtTexAlphaAdjust();
		// Needs a GunHanddle component on this same object.
		ammo = GetComponent<GunHanddle>().CurrentGun.ammo;
	}

	void HealthAdjust(int damage){
		playerHealth -= damage;
		// Health never goes below zero.
		if(playerHealth < 0){
			playerHealth = 0;
		}
	}

	public void GotHit(Collider bullet){
		switch(bullet.tag)
		{
			case "Terrorist_Bullet":
				HealthAdjust(terroristBulletDamage);
				break;
		}

		if(bulletHitFX){
			audio.PlayOneShot(bulletHitFX);
			
		}	
		// The clip starts on a hit at critical health (30 or below, as the bar shows) while the source is idle.
		if(lowHealthFX && !audio.isPlaying && playerHealth <= 30){
			audio.clip = lowHealthFX;
	    	audio.Play();
		}

		hurtTexAlpha = 1.5f;
		hurt = true;
	}

	void HurtTexAlphaAdjust(){
		// Falls roughly like exp(-1.5t), so going from 1.5 to 0.03 takes about 2.6 seconds.
		hurtTexAlpha = Mathf.Lerp(hurtTexAlpha,0f,Time.deltaTime * 1.5f);
		hurtTexColor = new Color(1, 1, 1, hurtTexAlpha);
		if(hurtTexAlpha <= 0.03f)
			hurt = false;
	}
	
	#region GUI
	void OnGUI(){
		GUI.skin = gamePlaySkin;
        GUI.Label (new Rect (Screen.width * 0.513f, Screen.height * 0.052f, Screen.width*0.1f, Screen.height*0.1f), ""+playerHealth, gamePlaySkin.customStyles[5]);
        GUI.DrawTexture(new Rect(Screen.width * 0.3f - Screen.width*.005f , Screen.height * 0.015f - Screen.height*.005f, Screen.width * 0.5f, Screen.height*0.075f),textureBG);
		GUI.DrawTexture(new Rect(Screen.width*0.302f - Screen.width*0.005f ,Screen.height*0.0275f - Screen.height*0.015f, Screen.width*0.04f, Screen.height*0.07f),plus);
        
		// Above 30 the normal texture is drawn, from 30 down to 1 the critical one, and at 0 no
		// bar.
		if(playerHealth > 30)
			GUI.DrawTexture(new Rect(Screen.width * 0.349f , Screen.height * 0.055f, 
			                        Screen.width * 0.158f * healthTexWidth , Screen.height*0.02f),healthTex);
		else if(playerHealth <= 30 && playerHealth > 0)
			GUI.DrawTexture(new Rect(Screen.width * 0.349f , Screen.height * 0.055f, 
			                        Screen.width * 0.158f * healthTexWidth , Screen.height*0.02f),criticalHealthTex);
		if(gamePlaySkin)
			GUI.Label(new Rect(Screen.width * 0.906f , Screen.height * 0.26f, Screen.width * 0.3f, 
			                   Screen.height* 0.2f), ""+ammo , gamePlaySkin.label);

		if(hurtTex && hurt){
			GUI.color = hurtTexColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), hurtTex);
			// Restores the colour so later GUI drawing is not tinted.
			GUI.color = originalColor;
		}
	}
	#endregion
}
