using UnityEngine;

// Note: You must have a gyroscope component on the same object as this script.

[System.Serializable]
[RequireComponent (typeof (FPV_GyroscopeAccelerometerScript))]
[RequireComponent (typeof (CharacterController))]

public class FPV_ThrottleAndBrakeScript : MonoBehaviour
{
	public Vector2			velocityMinMax = new Vector2(-10, 40);
	/// <summary>
	/// These are added per second while a pad is held. Brake and reverse must be negative to slow
	/// down or back up.
	/// </summary>
	public float			accelerationForward = 7, accelerationBrake = -12, accelerationReverse = -2;
	/// <summary>
	/// Each multiplier is applied as velocity *= 10^(ln m * dt), which equals m^(2.303 * dt), so it
	/// does not depend on frame rate. After one second 0.8 leaves about 0.6 of the speed and 0.2
	/// about 0.025. Values below 1 slow the car, and 1 keeps the speed.
	/// </summary>
	public float			airFrictionMultiplier = 0.9f, groundFrictionMultiplier = 0.8f, crashFrictionMultiplier = 0.2f;
	public bool				useRelativeScreenCoordinates = true;
	
	public Vector2			throttleCenter = new Vector2 (0.8f, 0.8f);
	public Texture			throttleTexture;
	public int				throttleTextureSize = 120;

	public Vector2			brakeCenter = new Vector2 (0.2f, 0.8f);
	public Texture			brakeTexture;
	public int				brakeTextureSize = 120;
	
	private FPV_GyroscopeAccelerometerScript	FPV_GyroAccel;
	private CharacterController					thisCharacter;
	
	private Transform	thisTransform;
	private Vector3		movement = Vector3.zero;
	private int			sw, sh;
	private Rect		throttleRect, brakeRect;
	private float		velocity;
	
	// Use this for initialization
	void Start ()
	{
		// Assigns the transform component of the object this script is attatched to to thisTransform variable
		thisTransform = gameObject.transform;

		// Assigns the gyroscopeaccelerometercontrol component of the object this script is attatched to to the FPV_GyroAccel variable
		FPV_GyroAccel = thisTransform.GetComponent(typeof(FPV_GyroscopeAccelerometerScript)) as FPV_GyroscopeAccelerometerScript;
		
		// Assigns the charactercontroller component of the object this script is attatched to to thisCharacter variable
		thisCharacter = thisTransform.GetComponent(typeof(CharacterController)) as CharacterController;
	}
	
	void OnGUI ()
	{
		GUI.DrawTexture (throttleRect, throttleTexture);
		GUI.DrawTexture (brakeRect, brakeTexture);
	}
	
	/// <summary>
	/// Unity calls this for every hit during Move, so crash friction can compound within one frame.
	/// </summary>
	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		// If the move direction of the hit does not have a y smaller or equal to -0.3, restrict velocity (restrict car if it has crashed)
		if (hit.moveDirection.y > -0.3f)
			velocity *= Mathf.Pow (10, Mathf.Log (crashFrictionMultiplier) * Time.deltaTime);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// When true, the centers are screen fractions; otherwise they are pixels. A center of 0.8
		// on a 1280-wide screen with size 120 gives x = 1024 - 60 = 964.
		if (useRelativeScreenCoordinates)
		{
			sw = Screen.width;
			sh = Screen.height;
		}
		else
		{
			sw = 1;
			sh = 1;
		}
		
		throttleRect = new Rect (throttleCenter.x * sw - throttleTextureSize * 0.5f, throttleCenter.y * sh - throttleTextureSize * 0.5f, throttleTextureSize, throttleTextureSize);
		brakeRect = new Rect (brakeCenter.x * sw - brakeTextureSize * 0.5f, brakeCenter.y * sh - brakeTextureSize * 0.5f, brakeTextureSize, brakeTextureSize);
		
        // Converts unity mobile input coordinates to unity dimensional coordinates
        Vector2 thisTouchPosition = Vector2.zero;
		
		bool friction=true;// If car is not braking, accelerating or going in reverse, the friction will be applied
		
        // If player is not on the ground apply air friction instead of ground friction
		if (thisCharacter.isGrounded)
			// Loop through all touches on the screen
			foreach (Touch thisTouch in Input.touches)
			{
				// Assigns the position of each touch to thisTouchPosition, with y flipped into GUI coordinates
				thisTouchPosition.x = thisTouch.position.x;
				// Touch y counts from the bottom and GUI y from the top. The flip makes Contains
				// match the rects drawn in OnGUI.
				thisTouchPosition.y = Screen.height - thisTouch.position.y;
				
				// Each finger inside a pad adds its own acceleration, so two fingers on the
				// throttle double it.
				if (throttleRect.Contains(thisTouchPosition))
				{
					friction=false;
					velocity += accelerationForward * Time.deltaTime;
				}
				
				if (brakeRect.Contains(thisTouchPosition))
				{
					friction = false;
					// At exactly zero the brake rate applies; below zero the weaker reverse rate
					// takes over.
					if (velocity < 0)
						velocity += accelerationReverse * Time.deltaTime;
					else
						velocity += accelerationBrake * Time.deltaTime;
				}
			}
		else
			velocity *= Mathf.Pow (10, Mathf.Log (airFrictionMultiplier) * Time.deltaTime);
		
		// The air branch has already applied its friction, so this runs only on the ground with
		// neither pad touched.
		if (friction && thisCharacter.isGrounded)
			velocity *= Mathf.Pow (10, Mathf.Log (groundFrictionMultiplier) * Time.deltaTime);
			
		velocity = Mathf.Clamp (velocity, velocityMinMax.x, velocityMinMax.y);
		
		// Gravity is used as a fixed downward speed each frame and is not accumulated.
		movement = thisTransform.TransformDirection (new Vector3(0, 0, velocity));
		// Apply gravity
		movement.y += Physics.gravity.y;
        // Move the player
		thisCharacter.Move (movement * Time.deltaTime);
	}
}
