//	This script allows you to mount a gyroscope and/or accelerometer on the Main Camera. You can add roll, pitch or yaw.
//	You can also constraint FPV camera rotation by angles on all axes, plus simulate an horizon tilt on the pitch axis.

using UnityEngine;
using System;

[Serializable]
public class FPV_GyroscopeAccelerometerScript : MonoBehaviour
{
	public bool gyroscopeEnabled = true;
	public bool accelerometerEnabled = true;
	/// <summary>
	/// Per-axis limits in degrees used by ConstrainRotationAxis; 180 leaves an axis free, 30 keeps
	/// it within 0..30 or 330..360.
	/// </summary>
	public Vector3 angleConstraint = new Vector3(180, 180, 180);
	/// <summary>
	/// Interpolation factor applied once per frame in accelerometer mode: 0.25 moves the camera a
	/// quarter of the way from last frame's rotation toward the new one, and 1 turns smoothing off.
	/// </summary>
	public float accelerometerSmoothing = 0.25f;
	/// <summary>
	/// Used by AddHorizonPitch, which raises the look target by sin(-angle) on world y, so -30 adds
	/// 0.5. From a level view that tilts the camera upward by atan(0.5), about 26.6 degrees.
	/// </summary>
	public float horizonPitchAngle = -30;
	/// <summary>
	/// Extra heading in degrees, added to by the mouse, the joystick script and the steering
	/// script. AddYawOffset wraps it into -180..180 and applies it each frame.
	/// </summary>
	public float yawOffset = 0;
	public bool useMouseWhileInEditor = true;
	public float mouseSensitivity = 1;
	public bool invertMouseAxis = false;

	private Transform thisTransform;
	private CharacterController thisCharacter;
	/// <summary>
	/// Rotation from before the sensors overwrite it this frame; the accelerometer smoothing
	/// interpolates from it.
	/// </summary>
	private Quaternion oldRotation;
	
	// Use this for initialization
	public void Start ()
	{
		thisTransform = gameObject.transform;
		thisCharacter = (CharacterController)gameObject.GetComponent(typeof(CharacterController));
		// The gyroscope reports its attitude only once enabled; on here, so the menu can switch to it later.
		Input.gyro.enabled = true;

		// In the editor with mouse input, both sensor flags are cleared, leaving the mouse as the
		// only source.
		if(Application.isEditor && useMouseWhileInEditor) {
			gyroscopeEnabled = false;
			accelerometerEnabled = false;
		}
	}
	
	//	Update rotation for gyroscope
	public void GyroscopeUpdate() {
		// sq is sqrt(0.5), about 0.7071, the cosine and sine of 45 degrees, so (0, 0, ±sq, sq) is
		// a 90 degree turn about z for the landscape cases. Portrait uses a 180 degree turn and
		// upside-down portrait the identity. Orientations not listed leave the rotation untouched.
		float sq = Mathf.Sqrt(0.5f);
		if (Screen.orientation == ScreenOrientation.Portrait)
		 	thisTransform.rotation = new Quaternion (0.5f, 0.5f, -0.5f, 0.5f) * Input.gyro.attitude * new Quaternion (0, 0, 1, 0);
		if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)		
		 	thisTransform.rotation = new Quaternion (0.5f, 0.5f, -0.5f, 0.5f) * Input.gyro.attitude * new Quaternion(0, 0, 0, 1); 
		if (Screen.orientation == ScreenOrientation.LandscapeLeft)		 
		 	thisTransform.rotation = new Quaternion (0.5f, 0.5f, -0.5f, 0.5f) * Input.gyro.attitude * new Quaternion(0, 0, sq, sq);
		if (Screen.orientation == ScreenOrientation.LandscapeRight)
		 	thisTransform.rotation = new Quaternion (0.5f, 0.5f, -0.5f, 0.5f) * Input.gyro.attitude * new Quaternion(0, 0, -sq, sq);

	}
	
	//	Update rotation for accelerometer
	public void AccelerometerUpdate() {
		Vector3 tempAccelVector = Vector3.zero;
		// Vector3.Angle returns 0..180, so subtracting 90 gives a pitch of -90..90. A device held
		// upright reads gravity as (0, -1, 0), 90 degrees from forward, giving 0; lying screen-up
		// it reads (0, 0, -1), giving 90.
		tempAccelVector.x = Vector3.Angle(Input.acceleration, Vector3.forward) - 90;
		
		if(Screen.orientation == ScreenOrientation.Portrait)
			tempAccelVector.z = Mathf.Atan2(-Input.acceleration.x,-Input.acceleration.y)*Mathf.Rad2Deg;
		if(Screen.orientation == ScreenOrientation.PortraitUpsideDown)
			tempAccelVector.z = Mathf.Atan2(Input.acceleration.x,Input.acceleration.y)*Mathf.Rad2Deg;
		if(Screen.orientation == ScreenOrientation.LandscapeLeft)
			tempAccelVector.z = Mathf.Atan2(Input.acceleration.y,-Input.acceleration.x)*Mathf.Rad2Deg;
		if(Screen.orientation == ScreenOrientation.LandscapeRight)
			tempAccelVector.z = Mathf.Atan2(-Input.acceleration.y,Input.acceleration.x)*Mathf.Rad2Deg;
		
		// Roll fades as pitch nears ±90 by the factor exp(1 - 1/(1 - (x/90)^6)): 1 at x = 0 and
		// about 0.98 at x = 45. At exactly 90 the division gives infinity, so the factor becomes
		// 0.
		tempAccelVector.z = tempAccelVector.z*Mathf.Exp(1-1/(1-Mathf.Pow(tempAccelVector.x/90,6)));
		
		Quaternion tRotation = thisTransform.rotation;
		// Yaw stays 0 here, as gravity carries no heading; the heading comes only from
		// AddYawOffset later in Update.
		tRotation.eulerAngles = tempAccelVector;
		thisTransform.rotation = tRotation;
	}

	//	Update rotation for mouse, useful for editor mode.
	public void MouseUpdate() {
		Quaternion tRotation = thisTransform.rotation;
		Vector3 tEuler = tRotation.eulerAngles;
		// Roll is cleared first so the mouse view stays level; pitch and yaw are then applied
		// about world axes.
		tEuler.z = 0;
		tRotation.eulerAngles = tEuler;
		thisTransform.rotation = tRotation;
		if(!invertMouseAxis) thisTransform.Rotate(mouseSensitivity*Input.GetAxis("Mouse Y"), mouseSensitivity*Input.GetAxis("Mouse X"), 0, Space.World);
			else thisTransform.Rotate(-mouseSensitivity*Input.GetAxis("Mouse Y"), mouseSensitivity*Input.GetAxis("Mouse X"), 0, Space.World);
		yawOffset += thisTransform.rotation.eulerAngles.y - oldRotation.eulerAngles.y;
	}

	//	Horizon pitch angle constrainment
	public void AddHorizonPitch() {
		Vector3 forwardDirection = thisTransform.TransformDirection(Vector3.forward);
		Vector3 newPosition = thisTransform.position + new Vector3(0, Mathf.Sin(-Mathf.Deg2Rad*horizonPitchAngle), 0);
		thisTransform.LookAt(newPosition + forwardDirection, thisTransform.up);
	}

	// Constraint rotation axes
	public void ConstrainRotationAxis() {
		Vector3 tAngles = thisTransform.rotation.eulerAngles;
		Quaternion tRotation;
		Vector3 tEuler;
	
		if(!(tAngles.x >= 180) && !(tAngles.x <= angleConstraint.x)) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.x = angleConstraint.x;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
		
		if(!(tAngles.x <= 180) && !(tAngles.x >= (360 - angleConstraint.x))) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.x = 360 - angleConstraint.x;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
		
		if(!(tAngles.y >= 180) && !(tAngles.y <= angleConstraint.y)) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.y = angleConstraint.y;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
		
		if(!(tAngles.y <= 180) && !(tAngles.y >= (360 - angleConstraint.y))) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.y = 360 - angleConstraint.y;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
		
		if(!(tAngles.z >= 180) && !(tAngles.z <= angleConstraint.z)) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.z = angleConstraint.z;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
		
		if(!(tAngles.z <= 180) && !(tAngles.z >= (360 - angleConstraint.z))) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.z = 360 - angleConstraint.z;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
		
	}
	
	//	Wrap-Around Yaw offset
	public void AddYawOffset() {
		// One wrap step each way, so 200 becomes -160 and -190 becomes 170.
		if(yawOffset > 180) yawOffset -= 360;
		if(yawOffset < -180) yawOffset += 360;
		// Applied after ConstrainRotationAxis, so the offset itself is not clipped by
		// angleConstraint.y.
		thisTransform.Rotate(0, yawOffset, 0, Space.World);
	}
	
	public void Update() {
		
		//	Let's use mouse while editing.
		if (Application.isEditor && useMouseWhileInEditor) {
			// The mouse path returns here and skips the sensor, horizon, constraint and yaw steps
			// below.
			MouseUpdate();
			return;
		}
		
		//	Constrain input based on hardware
		if (!SystemInfo.supportsGyroscope || !gyroscopeEnabled)
		{
			// Without gyroscope hardware, or with it switched off, the accelerometer is forced on,
			// even if it was disabled.
			gyroscopeEnabled = false;
			accelerometerEnabled = true;
		}
		
		//	Can't use both at the same time.
	    if ((gyroscopeEnabled) && (accelerometerEnabled))
	    {
	      // When both are on, the gyroscope wins.
	      accelerometerEnabled = false;
	    }
	    
	    //	Save current rotation
	    oldRotation = thisTransform.rotation;
		
		//	Do gyro update
		if (gyroscopeEnabled) GyroscopeUpdate();
		
		//	Do accelerometer update
		if (accelerometerEnabled) AccelerometerUpdate();
		
		//	Add pitch offset
		AddHorizonPitch();
		
		//	Constrain rotation
		ConstrainRotationAxis();
		
		//	Add yaw offset
		AddYawOffset();
		
		//	Smooth the accelerometer rotation.
		if (accelerometerEnabled) thisTransform.rotation = Quaternion.Slerp(oldRotation, thisTransform.rotation, accelerometerSmoothing);

		if(Application.isEditor && useMouseWhileInEditor) MouseUpdate();
		
	}
}
