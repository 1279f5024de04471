//	This script adds extra yaw depending on current pitch and roll rotations, emulating the steering of a vehicle.

using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(FPV_GyroscopeAccelerometerScript))]
public class FPV_SteeringWheelScript : MonoBehaviour
{	
	public bool steeringWheelEnabled = true;
	public float maxRotationSpeed = 120;
	public float deadZoneDegrees = 5;

	public bool velocityCompensationEnabled = true;
	
	/// <summary>
	/// Forward speeds in units per second. At or below the minimum steering is 0, at the maximum it
	/// is full, and reversing flips the steering direction.
	/// </summary>
	public float velocityCompensationMin = 2;
	public float velocityCompensationMax = 6;
	
	public Transform velocitySourceTransform;
	
	public bool allowSteeringWhileNotGrounded = false;
	
	private FPV_GyroscopeAccelerometerScript FPV_GyroAccel;

	private CharacterController playerCharacterController;
	private Transform thisTransform;

	// Use this for initialization
	public void Start () {
		// With no source given, velocity comes from this object, which then needs a
		// CharacterController.
		if(!velocitySourceTransform) velocitySourceTransform = gameObject.transform;
		playerCharacterController = (CharacterController)velocitySourceTransform.GetComponent(typeof(CharacterController));
		
		thisTransform = gameObject.transform;
		FPV_GyroAccel = gameObject.GetComponent(typeof(FPV_GyroscopeAccelerometerScript)) as FPV_GyroscopeAccelerometerScript;
	}
	
	// Update is called once per frame
	public void Update () {
	
		//	Save some computation time.
		if(!steeringWheelEnabled) return;
		
		//	CAN'T STEER WITHOUT BEING GROUNDED
		if(!allowSteeringWhileNotGrounded && !playerCharacterController.isGrounded) return;

		
		//	Do the AHT not recompute all the time, PLOX.
		Vector3 tAngles = thisTransform.rotation.eulerAngles;
		Vector3 tEulerAngles = new Vector3();

		//	Calculate rotation compensation.
		float tMaxRotationSpeed = maxRotationSpeed;
		Vector3 tLocalVelocity = thisTransform.InverseTransformDirection(playerCharacterController.velocity);
		
		//	Still the best way of making input compensation based on magnitude/direction.
		if(velocityCompensationEnabled) tMaxRotationSpeed *= Mathf.Sign(tLocalVelocity.z) * (Mathf.Clamp(Mathf.Abs(tLocalVelocity.z), velocityCompensationMin, velocityCompensationMax) - velocityCompensationMin)/(velocityCompensationMax - velocityCompensationMin);
		
		//	This movement calculus is pretty stupid, isn't it?
		if(!(tAngles.z >= 180) && !(tAngles.z <= deadZoneDegrees)) tEulerAngles.z = (tAngles.z - deadZoneDegrees)*Mathf.Deg2Rad;
		if(!(tAngles.z <= 180) && !(tAngles.z >= (360-deadZoneDegrees))) tEulerAngles.z = (tAngles.z + deadZoneDegrees)*Mathf.Deg2Rad;
		
		// Roll steers by its sine, so the turn rate peaks at 90 degrees of roll beyond the dead
		// zone.
		FPV_GyroAccel.yawOffset -= Mathf.Sin(tEulerAngles.z)*Time.deltaTime*tMaxRotationSpeed;
	}
}
