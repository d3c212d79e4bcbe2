using UnityEngine;

/// <summary>
/// Holds the gun in use: the bolt gun (tagged M24_Gun) at first; the switch key changes to the
/// semi-automatic (M24_Semi) and back.
/// </summary>
public class GunHanddle : MonoBehaviour {

	[HideInInspector]
	public Gun CurrentGun;
	Gun m24_Gun, m24_Semi;

	void Awake () {
		m24_Gun = GameObject.FindGameObjectWithTag("M24_Gun").GetComponent<Gun>();
		m24_Semi = GameObject.FindGameObjectWithTag("M24_Semi").GetComponent<Gun>();
		CurrentGun = m24_Gun;
	}

	void Update () {
		if(!GetComponent<FPSInputController>().blockInput && Input.GetKeyDown(KeyCode.Q))
		{
			if(CurrentGun == m24_Gun)
				CurrentGun = m24_Semi;
			else
				CurrentGun = m24_Gun;
		}
	}
}
