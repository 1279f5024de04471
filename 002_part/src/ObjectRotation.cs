/*
 * Turns an object and moves the camera around it from touch input. A one-finger drag spins the
 * object about its vertical axis and tilts the camera up or down, keeping the viewing angle
 * between 10 and 30 degrees. A two-finger pinch changes the field of view within 10 to 25. Drags
 * are ignored while the rim or colour picker is open.
 */
using UnityEngine;

public class ObjectRotation : MonoBehaviour
{
	public Camera MainCamera;  
	public RimsAndColoursButtons selectors;  
	
	private Vector3 lookPosition;
	private float touchDelta;
	private float speedTouch0;
	private float speedTouch1;

	private float rotatingRateX = 7;
	private float rotatingRateY = 12;
	private int minViewingAngle = 10;
	private int maxViewingAngle = 30;
	private int minFieldOfView = 10;
	private int maxFieldOfView = 25;
	private int speed = 2;
	private float minPinchSpeed = 5.0f;
	private float varianceInDistances = 5.0f;

	private Vector2 prevDist = new Vector2(0,0);
	private Vector2 curDist = new Vector2(0,0);

	private void Start ()
	{
		// The camera aims 5 units above the object's pivot, and every tilt re-aims it at this
		// point.
		lookPosition = transform.position + new Vector3(0, 5, 0);
		MainCamera.transform.LookAt(lookPosition, Vector3.up);
	}

	private void Update()
	{
		if (Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			if     (touch.phase == TouchPhase.Began) {}
			else if(touch.phase == TouchPhase.Moved && !selectors.NowSelecting)
			{
				// Drags that move 30 or more pixels in y do not spin the object.
				if(Mathf.Abs(touch.deltaPosition.y) < 30)
				{	
					transform.Rotate(Vector3.up * -touch.deltaPosition.x * Time.deltaTime * rotatingRateX);
				}
				float angle = calculateViewingAngle(MainCamera);
				// Tilting needs a mostly vertical drag (under 10 pixels in x) and a current angle
				// strictly inside the range.
				if(Mathf.Abs(touch.deltaPosition.x) < 10 && angle > minViewingAngle && angle < maxViewingAngle)
				{
					Vector3 previousPosition = MainCamera.transform.position;
					tiltCamera(MainCamera, touch, 1);
					float newAngle = calculateViewingAngle(MainCamera);
					// If the step leaves the range, the camera goes back to where it stood before
					// the step and is re-aimed at lookPosition.
					if(newAngle <= minViewingAngle || newAngle >= maxViewingAngle)
					{
						MainCamera.transform.position = previousPosition;
						MainCamera.transform.LookAt(lookPosition, Vector3.up);
					}
				}
			}
			else if(touch.phase == TouchPhase.Stationary) {}
			else if(touch.phase == TouchPhase.Ended) {}
		}

		else if (Input.touchCount == 2)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved)
			{
				curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
				prevDist = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition));
				// Positive when the fingers moved apart since the last frame, negative when they
				// moved together.
				touchDelta = curDist.magnitude - prevDist.magnitude;

				speedTouch0 = Input.GetTouch(0).deltaPosition.magnitude / Input.GetTouch(0).deltaTime;
				speedTouch1 = Input.GetTouch(1).deltaPosition.magnitude / Input.GetTouch(1).deltaTime;

				// With speed 2, (1 - speed) is -1. Fingers closing by at least 4 pixels therefore
				// add 1 degree to the field of view, and any other pinch removes 1. Both fingers
				// must move faster than 5 pixels per second.
				if (touchDelta + varianceInDistances <= 1 && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed)
				{
					MainCamera.fieldOfView = Mathf.Clamp(MainCamera.fieldOfView - (1 - speed), minFieldOfView, maxFieldOfView);
				}

				if (touchDelta + varianceInDistances > 1 && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed)
				{
					MainCamera.fieldOfView = Mathf.Clamp(MainCamera.fieldOfView + (1 - speed), minFieldOfView, maxFieldOfView);
				}
			}
		}
		else if (Input.touchCount == 0){}
	}

	private float calculateViewingAngle(Camera p_camera)
	{
		// Angle between the camera's forward direction and the horizontal direction from the
		// camera to the world origin. A camera at (0, 10, -10) looking at the origin gives 45
		// degrees.
		return Vector3.Angle (new Vector3(p_camera.transform.position.x, 0f, p_camera.transform.position.z) * -1f, p_camera.transform.forward);
	}

	private void tiltCamera(Camera p_camera, Touch p_touch, int p_direction)
	{
		// Moves along the camera's local up axis. p_direction -1 moves the other way.
		p_camera.transform.Translate(new Vector3(0, -p_touch.deltaPosition.y * Time.deltaTime * rotatingRateY * p_direction, 0), p_camera.transform);
		p_camera.transform.LookAt(lookPosition, Vector3.up);
	}
}
