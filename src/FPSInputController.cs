using UnityEngine;

/// <summary>
/// The player's input: mouse movement turns the view, the aim sways unless steady aim is held
/// (which uses up steadyAimTime), and the fire key fires the current gun. Nothing is taken while
/// blockInput is set. Draws the steady-aim bar below the health bar.
/// </summary>
public class FPSInputController : MonoBehaviour {

	[HideInInspector]
	public bool blockInput;
	[HideInInspector]
	public float steadyAimTime;
	public float swayAmount = 0.5f;
	public Texture2D steadyAimTex;
	Transform view;
	float yaw, pitch, swayTime, fullSteadyAimTime;

	void Start () {
		view = transform.FindChild("FPSCamera");
		yaw = transform.eulerAngles.y;
	}

	void Update () {
		// The bar's full length is the most steady-aim time this level has had.
		if(steadyAimTime > fullSteadyAimTime)
			fullSteadyAimTime = steadyAimTime;
		if(blockInput)
			return;
		yaw += Input.GetAxis("Mouse X");
		pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y"), -80f, 80f);
		if(Input.GetKey(KeyCode.LeftShift) && steadyAimTime > 0)
		{
			steadyAimTime -= Time.deltaTime;
			if(steadyAimTime < 0)
				steadyAimTime = 0;
		}
		else
		{
			swayTime += Time.deltaTime;
		}
		transform.rotation = Quaternion.Euler(0, yaw + Mathf.Sin(swayTime * 1.3f) * swayAmount, 0);
		view.localRotation = Quaternion.Euler(pitch + Mathf.Sin(swayTime * 0.7f) * swayAmount, 0, 0);
		if(Input.GetKeyDown(KeyCode.Space))
			GetComponent<GunHanddle>().CurrentGun.Fire();
	}

	void OnGUI () {
		if(fullSteadyAimTime > 0)
			GUI.DrawTexture(new Rect(Screen.width * 0.349f, Screen.height * 0.08f, Screen.width * 0.158f * steadyAimTime / fullSteadyAimTime, Screen.height * 0.015f), steadyAimTex);
	}
}
