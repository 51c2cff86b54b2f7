/*
 * Turns OrbitCentre each frame by the Rotation vector, holding roll at zero and pitch within 40
 * degrees either way, unless a touch drag has taken over. A single moving touch sets
 * ManualOverride and rotates by the drag instead. The override clears when there are no touches
 * and the Horizontal axis is near zero. The public methods set Rotation, directly or by switching
 * Resting between Spin and zero.
 */
using UnityEngine;

[System.Serializable]
public class Orbit_Camera_Controller : MonoBehaviour
{
	// Declares
	public float RotateSpeedMultiplier = 45;
	public Transform OrbitCentre;
	private float moveFactor = 0.05f;
	
	public Vector3 Rotation;
	public Vector3 Resting;
	public Vector3 Spin;
	

	public bool EnableManualOverride = true;
	public bool ManualOverride = false;
	public AutoSpinCamera[] AutoSpinCamera_Script;
	
	// Use this for initialization
	public virtual void Start()
	{
		for (int i=0; i<AutoSpinCamera_Script.Length; i++) {
			// Replaces each element with the AutoSpinCamera component on that element's
			// GameObject, looked up by type name.
			AutoSpinCamera_Script[i] = (AutoSpinCamera)AutoSpinCamera_Script[i].GetComponent("AutoSpinCamera");
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{ 
		for (int i=0; i<AutoSpinCamera_Script.Length; i++) {
			// Copied before the touch check below, so each AutoSpinCamera sees the value left at
			// the end of the previous frame.
			AutoSpinCamera_Script[i].ManualOverride = ManualOverride;
		}	
		if (!(this.ManualOverride))
		{
			// With multiplier 45 and Rotation (0, 1, 0) at 60 frames per second, each frame turns
			// about 1.5 degrees, roughly 90 degrees a second.
			this.OrbitCentre.Rotate(this.Rotation * Time.deltaTime * this.RotateSpeedMultiplier * 2);

			// keep a within a certain range (Clamping Damping)
			
			float z = Mathf.Clamp (this.OrbitCentre.localEulerAngles.z, 0, 0);
			float x = 0;
			// Euler x reads back in 0 to 360, and adding 360 below 180 puts both pitch directions
			// on one line: 10 becomes 370 and stays, 60 becomes 420 and clamps to 400 (that is,
			// 40), and 300 clamps to 320.
			if (!(this.OrbitCentre.localEulerAngles.x >= 180)) {
				x = x + 360;
			}
			x = x + this.OrbitCentre.localEulerAngles.x;
			x = Mathf.Clamp (x, 320, 400);
			
			Vector3 temp = this.OrbitCentre.localEulerAngles;
			temp.z = z;
			temp.x = x;
			this.OrbitCentre.localEulerAngles = temp;
		}
		
		if (this.EnableManualOverride)
		{
			if (Input.touchCount == 1)
			{
				if (Input.GetTouch (0).phase == TouchPhase.Moved)
				{
					this.ManualOverride = true;
					
					// The drag's x movement turns around y and its negated y movement turns around
					// x, at half the automatic rate.
					OrbitCentre.Rotate (new Vector3(-Input.GetTouch (0).deltaPosition.y, Input.GetTouch (0).deltaPosition.x, 0) * Time.deltaTime * this.RotateSpeedMultiplier * 1);
					
					// keep a within a certain range (Clamping Damping)
					float z = Mathf.Clamp (this.OrbitCentre.localEulerAngles.z, 0, 0);
					Vector3 temp = this.OrbitCentre.localEulerAngles;
					temp.z = z;
					this.OrbitCentre.localEulerAngles = temp;
					
					float x = 0;
					if (!(this.OrbitCentre.localEulerAngles.x >= 180)) {
						x = x + 360;
					}
					x = x + this.OrbitCentre.localEulerAngles.x;
					x = Mathf.Clamp (x, 320, 400);
					Vector3 temp2 = this.OrbitCentre.localEulerAngles;
					temp2.x = x;
					this.OrbitCentre.localEulerAngles = temp2;

				}
			}
		}
		// A held key or stick outside 0.1 of zero keeps the override, and so the automatic
		// rotation stays paused.
		if (!(Input.GetAxis ("Horizontal") <= -0.1f) && !(Input.GetAxis ("Horizontal") >= 0.1f) && Input.touchCount == 0)
		{
			this.ManualOverride = false;		
		}
	}
	
	public virtual void  ToggleSpin(){
		print("ToggleSpin");
		// Switches Resting between zero and Spin; if Spin is zero, toggling leaves the camera
		// still.
		if (this.Resting == Vector3.zero){
			this.Resting = this.Spin;
			this.Rotation = this.Resting;
		}else{
			this.Resting = Vector3.zero;
			this.Rotation = this.Resting;
		}
	}
		
	public virtual void  RotateLeft(){
		print("RotateLeft");
		this.Rotation = new Vector3(0, -1, 0);
	}
	
	public virtual void  RotateRight(){
		print("RotateRight");
		this.Rotation = new Vector3(0, 1, 0);
	}
	
	/// <summary>
	/// Sets an upward rotation and re-clamps the current pitch at once; Release later restores
	/// Resting.
	/// </summary>
	public virtual void  RotateUp(){
		print("RotateUp");
		this.Rotation = new Vector3(1, 0, 0);
		float x = 0;
		if (!(this.OrbitCentre.localEulerAngles.x >= 180)) {
			x = x + 360;
		}
		x = x + this.OrbitCentre.localEulerAngles.x;
		x = Mathf.Clamp (x, 320, 400);
		Vector3 temp = this.OrbitCentre.localEulerAngles;
		temp.x = x;
		this.OrbitCentre.localEulerAngles = temp;
	}
	
	public virtual void  RotateDown(){
		print("RotateDown");
		this.Rotation = new Vector3(-1, 0, 0);
		float x = 0;
		if (!(this.OrbitCentre.localEulerAngles.x >= 180)) {
			x = x + 360;
		}
		x = x + this.OrbitCentre.localEulerAngles.x;
		x = Mathf.Clamp (x, 320, 400);
		Vector3 temp = this.OrbitCentre.localEulerAngles;
		temp.x = x;
		this.OrbitCentre.localEulerAngles = temp;
	}
	
	public virtual void Release(){
		print("Release");
		this.Rotation = this.Resting;
	}
		
	public virtual void  StopSpinning(){
		print("StopSpinning");
		this.Resting = Vector3.zero;
		this.Rotation = this.Resting;
	}
	
	public virtual void  SpinCamera(){
		print("SpinCamera");
		this.Resting = this.Spin;
		this.Rotation = this.Resting;
	}
	
	/// <summary>
	/// Sets the angles without the pitch and roll limits, which the next automatic turn in Update
	/// applies again.
	/// </summary>
	public virtual void  SetAngle(Vector3 angles){
		this.OrbitCentre.localEulerAngles = angles;
	}
		
	public virtual void  AllowManualOverride(){
		this.EnableManualOverride = true;
	}
	
	public virtual void  DisableManualOverride(){
		this.EnableManualOverride = false;
	}

}
