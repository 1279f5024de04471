//  THis script allow to constrain rotation axes

using UnityEngine;
using System;

[Serializable]
public class FPV_ConstrainRotationAxisScript : MonoBehaviour
{	
	/// <summary>
	/// Per-axis limit in degrees. Euler angles come back in the 0 to 360 range, so a limit of 30 on
	/// x keeps x within 0..30 or 330..360, and the default of 180 leaves an axis free.
	/// </summary>
	public Vector3 maxAngle = new Vector3(180, 180, 180);
	private Transform thisTransform;
	
	// Use this for initialization
	public void Start () {
		thisTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	public void Update () {
		// The angles are read once, so every test below checks the rotation from the start of the
		// frame. Each clamp rereads the live rotation, which keeps clamps already made on other
		// axes.
		Vector3 tAngles = thisTransform.rotation.eulerAngles;
		Quaternion tRotation;
		Vector3 tEuler;
	
		// Below 180 is a positive turn: with maxAngle.x at 30, an x of 45 is set back to 30.
		if((tAngles.x < 180) && (tAngles.x > maxAngle.x)) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.x = maxAngle.x;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
		
		// Above 180 is a negative turn: with maxAngle.x at 30, an x of 300 (that is -60) lies
		// under 330 and is set to 330. Exactly 180 matches neither test.
		if((tAngles.x > 180) && (tAngles.x < (360 - maxAngle.x))) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.x = 360 - maxAngle.x;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
		
		if((tAngles.y < 180) && (tAngles.y > maxAngle.y)) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.y = maxAngle.y;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
		
		if((tAngles.y > 180) && (tAngles.y < (360 - maxAngle.y))) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.y = 360 - maxAngle.y;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
		
		if((tAngles.z < 180) && (tAngles.z > maxAngle.z)) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.z = maxAngle.z;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
		
		if((tAngles.z > 180) && (tAngles.z < (360 - maxAngle.z))) {
			tRotation = thisTransform.rotation;
			tEuler = tRotation.eulerAngles;
			tEuler.z = 360 - maxAngle.z;
			tRotation.eulerAngles = tEuler;
			thisTransform.rotation = tRotation;
		}
	}
}
