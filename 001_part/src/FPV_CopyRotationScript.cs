//	This script allows to copy the rotation of another object, mimicking a fixed rotation joint.

using UnityEngine;
using System;

/// <summary>
/// Copies only the rotation. The position of this object stays independent.
/// </summary>
[Serializable]
public class FPV_CopyRotationScript : MonoBehaviour
{
	public GameObject rotationSourceObject;
	private Transform thisTransform;
	
	// Use this for initialization
	public void Start ()
	{
		thisTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	public void Update () {
		// rotationSourceObject must be assigned before play, because it is read every frame
		// without a check.
		thisTransform.rotation = rotationSourceObject.transform.rotation;
	}
}
