//	This script handles two virtual joysticks with transparent touch areas and multitouch.

using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(FPV_GyroscopeAccelerometerScript))]
public class FPV_JoystickScript : MonoBehaviour
{
	/// <summary>
	/// Degrees per second of yaw at full right-stick deflection. extraYaw, about 1 at full
	/// deflection, is scaled by this and by the frame time before it is added to yawOffset.
	/// </summary>
	public float rotationSpeed = 90;
	
	public float forwardSpeed = 8;
	public float backwardSpeed = 4;
	public float sideStepSpeed = 6;
	public float jumpSpeed = 6;
	
	/// <summary>
	/// While airborne, horizontal speed is multiplied each frame by 10^(ln(m)·dt). With 0.8 that is
	/// 10^-0.223, about 0.6 per second.
	/// </summary>
	public float airFrictionMultiplier = 0.8f;
	
	/// <summary>
	/// When false, sw and sh are 1, so touch areas, the jump centre and stick centres are read as
	/// pixels instead of screen fractions.
	/// </summary>
	public bool useRelativeScreenCoordinates = true;
	
	/// <summary>
	/// Fractions of the screen, with y counted from the top: 0..0.30 of the width and 0.70..0.95 of
	/// the height.
	/// </summary>
	public Rect leftJoystickTouchArea = new Rect(0.0f, 0.70f, 0.30f, 0.25f);
	public Texture leftJoystickTouchTexture;
	public Texture leftJoystickTexture;
	public Texture leftJoystickBackgroundTexture;

	public Rect rightJoystickTouchArea = new Rect(0.70f, 0.70f, 0.30f, 0.25f);
	public Texture rightJoystickTouchTexture;
	public Texture rightJoystickTexture;
	public Texture rightJoystickBackgroundTexture;
	
	public int joystickTextureSize = 100;
	/// <summary>
	/// Travel below this many pixels is a dead zone. The knob moves at most joystickMaxRadius -
	/// joystickTextureSize/2 from its centre, which is 50 pixels with the defaults.
	/// </summary>
	public int joystickMinRadius = 8;
	public int joystickMaxRadius = 100;
	
	public bool doubleTapRightJoystickToJump = true;
	public Texture jumpTexture;
	public Vector2 jumpCenter = new Vector2(0.8f, 0.6f);
	public int jumpTextureSize = 100;
	
	private CharacterController thisCharacter;
	private Transform thisTransform;
	
	private Vector3 movement = Vector3.zero;
	/// <summary>
	/// Each right-stick touch-down adds 1, and the value drains by the frame time. A jump needs it
	/// above 1, so a second tap must come within about a second of the first.
	/// </summary>
	private float doubleTapCounter = 0;
	
	private FPV_GyroscopeAccelerometerScript FPV_GyroAccel;
	
	private float extraYaw = 0;
	
	/// <summary>
	/// Touch-down points are stored as fractions of sw and sh, while the current knob centres below
	/// are in pixels.
	/// </summary>
	private Vector2 leftJoystickCenter;
	private Vector2 rightJoystickCenter;
	
	private int sw, sh;

	private bool leftJoystickEnabled = false;
	/// <summary>
	/// Hit area for the stick: the configured touch area while idle, then a knob-sized square
	/// re-centred on the finger each frame. The finger keeps the stick only while it moves less
	/// than half a knob per frame.
	/// </summary>
	private Rect leftJoystickGhostRect;
	private Vector2 leftJoystickCurrentCenter = Vector2.zero;
	
	private bool rightJoystickEnabled = false;
	private Rect rightJoystickGhostRect;
	private Vector2 rightJoystickCurrentCenter = Vector2.zero;
	
	// Use this for initialization
	public void Start () {
		thisTransform = gameObject.transform;
		FPV_GyroAccel = thisTransform.GetComponent(typeof(FPV_GyroscopeAccelerometerScript)) as FPV_GyroscopeAccelerometerScript;
		thisCharacter = (CharacterController)thisTransform.GetComponent(typeof(CharacterController));	
	}
	
	// Update GUI, including textures
	public void OnGUI() {
		Rect tRect = new Rect();

		//	Left joystick textures
		if(leftJoystickTouchTexture) {
			tRect = new Rect(leftJoystickTouchArea.x*sw, leftJoystickTouchArea.y*sh, leftJoystickTouchArea.width*sw, leftJoystickTouchArea.height*sh);
			GUI.DrawTexture(tRect, leftJoystickTouchTexture);
		}

		// Right joystick textures
		if(rightJoystickTouchTexture) {
			tRect = new Rect(rightJoystickTouchArea.x*sw, rightJoystickTouchArea.y*sh, rightJoystickTouchArea.width*sw, rightJoystickTouchArea.height*sh);
			GUI.DrawTexture(tRect, rightJoystickTouchTexture);
		}
		
		// Jump button textures
		if(jumpTexture) {
			tRect = new Rect(jumpCenter.x*sw - jumpTextureSize*0.5f, jumpCenter.y*sh - jumpTextureSize*0.5f, jumpTextureSize, jumpTextureSize);
			GUI.DrawTexture(tRect, jumpTexture);
		}

		// Left joystick textures
		if(leftJoystickEnabled) {
			if(leftJoystickBackgroundTexture) {
				tRect = new Rect(leftJoystickCenter.x*sw - joystickMaxRadius, leftJoystickCenter.y*sh - joystickMaxRadius, joystickMaxRadius*2, joystickMaxRadius*2);
				GUI.DrawTexture(tRect, leftJoystickBackgroundTexture);
			}
			
			if(leftJoystickTexture) {
				tRect = new Rect(leftJoystickCurrentCenter.x - joystickTextureSize*0.5f, leftJoystickCurrentCenter.y - joystickTextureSize*0.5f, joystickTextureSize, joystickTextureSize);
				GUI.DrawTexture(tRect, leftJoystickTexture);
			}
		}
		
		// Right joystick textures
		if(rightJoystickEnabled) {
			if(rightJoystickBackgroundTexture) {
				// The right background is a horizontal bar. With the defaults it is 200 pixels
				// wide and 100 tall, centred on the touch-down point, to match the right knob's
				// horizontal-only travel.
				tRect = new Rect(rightJoystickCenter.x*sw - joystickMaxRadius, rightJoystickCenter.y*sh - (joystickMaxRadius*0.5f), joystickMaxRadius*2, joystickTextureSize);
				GUI.DrawTexture(tRect, rightJoystickBackgroundTexture);
			}
			
			if(rightJoystickTexture) {
				tRect = new Rect(rightJoystickCurrentCenter.x - joystickTextureSize*0.5f, rightJoystickCurrentCenter.y - joystickTextureSize*0.5f, joystickTextureSize, joystickTextureSize);
				GUI.DrawTexture(tRect, rightJoystickTexture);
			}
		}
		
		
	}
	
	public void Update () {
	
		//	Use relative coordinates
		if(useRelativeScreenCoordinates) {
			sw = Screen.width;
			sh = Screen.height;
		} else {
			sw = 1;
			sh = 1;
		}
	
		//	Move rest position to joystick touch area...
		if(!leftJoystickEnabled) {
			leftJoystickGhostRect = new Rect(leftJoystickTouchArea.x*sw, leftJoystickTouchArea.y*sh, leftJoystickTouchArea.width*sw, leftJoystickTouchArea.height*sh);
			// A grounded character stops when the left stick is released; in the air the last
			// movement is kept and decays below.
			if(thisCharacter.isGrounded) movement = Vector3.zero;
		}
		
		if(!rightJoystickEnabled) {
			rightJoystickGhostRect = new Rect(rightJoystickTouchArea.x*sw, rightJoystickTouchArea.y*sh, rightJoystickTouchArea.width*sw, rightJoystickTouchArea.height*sh);
			extraYaw = 0;
		}
		
		// From here the flags hold only whether a finger hit a stick this frame; the checks above
		// used last frame's values.
		leftJoystickEnabled = false;
		rightJoystickEnabled = false;
		
		bool jump = false;
		
		// Auxiliary copy of touch position to dump touch data (also compatible with mouse input in-editor).
		Vector2 touchPosition = new Vector2();
		
		Vector2 touchVector = new Vector2();
		float touchMagnitude = 0;

		Vector2 tempVector = new Vector2();
		float tempFloat = 0;
		
		Rect tRect = new Rect();
		foreach (Touch touch in Input.touches) {
			touchPosition.x = touch.position.x;
			// Touch y counts from the bottom but GUI and Rect space count from the top, so it is
			// flipped with the screen height.
			touchPosition.y = Screen.height - touch.position.y;
									
			//	Left joystick
			if(leftJoystickGhostRect.Contains(touchPosition)) {
				leftJoystickEnabled = true;
				
				// The stick centre is fixed where the finger first lands, so the stick appears
				// wherever the touch starts inside the area.
				if(touch.phase == TouchPhase.Began) {
					leftJoystickCenter.x = touchPosition.x/sw;
					leftJoystickCenter.y = touchPosition.y/sh;
				}
				leftJoystickGhostRect = new Rect(touchPosition.x - joystickTextureSize*0.5f, touchPosition.y - joystickTextureSize*0.5f, joystickTextureSize, joystickTextureSize);
				
				//	Calculate joystick stuff
				touchVector.x = touchPosition.x - leftJoystickCenter.x*sw;
				touchVector.y = touchPosition.y - leftJoystickCenter.y*sh;
				
				touchMagnitude = touchVector.magnitude;
				
				// Squared lengths are compared, which avoids a square root. Past the travel limit,
				// the knob is placed on the limit circle in the finger's direction: a finger 80
				// pixels right puts the knob 50 pixels right.
				if(touchVector.x*touchVector.x + touchVector.y*touchVector.y >= (joystickMaxRadius - joystickTextureSize*0.5f)*(joystickMaxRadius - joystickTextureSize*0.5f)) {			
					leftJoystickCurrentCenter.x = leftJoystickCenter.x*sw + (joystickMaxRadius - joystickTextureSize*0.5f)*touchVector.x/touchMagnitude;
					leftJoystickCurrentCenter.y = leftJoystickCenter.y*sh + (joystickMaxRadius - joystickTextureSize*0.5f)*touchVector.y/touchMagnitude;
				} else leftJoystickCurrentCenter = touchPosition;
				
					

				// Movement is recalculated only while grounded, so the stick cannot steer the
				// character in the air.
				if(thisCharacter.isGrounded) {
					if(touchMagnitude > joystickMinRadius) {
						//	Calculate movement
						tempVector.x = leftJoystickCurrentCenter.x - leftJoystickCenter.x*sw;
						tempVector.y = leftJoystickCurrentCenter.y - leftJoystickCenter.y*sh;
						
						// Scales deflection to 0..1 across the usable travel. With the defaults
						// this is (knob distance - 8)/42, so a knob 50 pixels out gives 1 and 29
						// pixels out gives 0.5.
						tempFloat = (tempVector.magnitude - joystickMinRadius)/(joystickMaxRadius - joystickMinRadius - joystickTextureSize*0.5f);
	
						movement.x = tempFloat*touchVector.x/touchMagnitude;
						movement.x *= sideStepSpeed;
						
						// Negated because screen y grows downward: pushing the stick up gives
						// positive z, which is forward and scaled by forwardSpeed, while pulling
						// down uses backwardSpeed.
						movement.z = -tempFloat*touchVector.y/touchMagnitude;
						
						if(movement.z > 0) movement.z *= forwardSpeed;
						else movement.z *= backwardSpeed;
						
						// Turns the stick's local direction into world space using the current
						// facing.
						movement = thisTransform.TransformDirection(movement);
					} else {
						leftJoystickCurrentCenter = touchPosition;
						movement.x = 0;
						movement.z = 0;
					}
				}
			}
			
			
			//	Right joystick
			if(rightJoystickGhostRect.Contains(touchPosition)) {
				rightJoystickEnabled = true;
				
				if(touch.phase == TouchPhase.Began) {
					rightJoystickCenter.x = touchPosition.x/sw;
					rightJoystickCenter.y = touchPosition.y/sh;
				}
				rightJoystickGhostRect = new Rect(touchPosition.x - joystickTextureSize*0.5f, touchPosition.y - joystickTextureSize*0.5f, joystickTextureSize, joystickTextureSize);
				
				//	Calculate joystick stuff
				touchVector.x = touchPosition.x - rightJoystickCenter.x*sw;
				touchVector.y = touchPosition.y - rightJoystickCenter.y*sh;
				
				touchMagnitude = touchVector.magnitude;

				if(touchVector.x*touchVector.x + touchVector.y*touchVector.y >= (joystickMaxRadius - joystickTextureSize*0.5f)*(joystickMaxRadius - joystickTextureSize*0.5f)) {			
					rightJoystickCurrentCenter.x = rightJoystickCenter.x*sw + (joystickMaxRadius - joystickTextureSize*0.5f)*touchVector.x/touchMagnitude;
				} else rightJoystickCurrentCenter.x = touchPosition.x;
				
				// The right knob's y is pinned to the touch-down height, so only horizontal drag
				// counts.
				rightJoystickCurrentCenter.y = rightJoystickCenter.y*sh;

				if(touchMagnitude > joystickMinRadius) {
					//	Calculate movement
					tempVector.x = rightJoystickCurrentCenter.x - rightJoystickCenter.x*sw;
					
					tempFloat = (Mathf.Abs(tempVector.x) - joystickMinRadius)/(joystickMaxRadius - joystickMinRadius - joystickTextureSize*0.5f);

					extraYaw = tempFloat*touchVector.x/touchMagnitude;
				}
			}
			
			//	Jump button handling
			tRect = new Rect(jumpCenter.x*sw - jumpTextureSize*0.5f, jumpCenter.y*sh - jumpTextureSize*0.5f, jumpTextureSize, jumpTextureSize);
			// The button works only when its texture is assigned and the character is grounded.
			if(jumpTexture && thisCharacter.isGrounded && tRect.Contains(touchPosition)) jump = true;
			
			//	Double tap jump while grounded
			if(doubleTapRightJoystickToJump && thisCharacter.isGrounded && touch.phase == TouchPhase.Began && rightJoystickGhostRect.Contains(touchPosition)) {
				doubleTapCounter++;
				if (doubleTapCounter > 1) jump = true;
			}
		} // END OF FOREACH FINGER!!! YEAH

		//	Let's move a little bit in the air
		if(!thisCharacter.isGrounded) {
			// Only x and z decay here; y keeps its jump and gravity speed.
			movement.x *= Mathf.Pow(10, Mathf.Log(airFrictionMultiplier)*Time.deltaTime);
			movement.z *= Mathf.Pow(10, Mathf.Log(airFrictionMultiplier)*Time.deltaTime);
		} else movement.y = 0;
				
		//	Do the jump
		if(jump) {
			// Jumping sets the upward speed outright and clears the tap counter, so the next jump
			// needs two new taps.
			movement.y = jumpSpeed;
			doubleTapCounter = 0;
		} else if(doubleTapCounter > 0) doubleTapCounter -= Time.deltaTime;
		
		//	Apply gravity and move the character.
		movement.y += Physics.gravity.y*Time.deltaTime;
		// movement is a velocity, so it is scaled by the frame time. Gravity keeps accumulating in
		// movement.y while airborne and is reset once the character is grounded.
		thisCharacter.Move(movement*Time.deltaTime);
		
		//	Apply the extra yaw from the right joystick.
		FPV_GyroAccel.yawOffset += extraYaw*rotationSpeed*Time.deltaTime;

	}
}
