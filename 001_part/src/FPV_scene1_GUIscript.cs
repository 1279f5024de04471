/*
 * Draws an on-screen settings overlay that reads and writes fields of a
 * FPV_GyroscopeAccelerometerScript found on another object. Start caches that component once, and
 * each OnGUI call rebuilds every control from its current field values, so a click changes the
 * motion script directly. On devices an orientation menu also sets Screen.orientation; in the
 * editor only the settings panel is drawn.
 */
using UnityEngine;

[System.Serializable]
public class FPV_scene1_GUIscript : MonoBehaviour
{
	/// <summary>
	/// Must carry a FPV_GyroscopeAccelerometerScript, because GACS is used without a null check
	/// once the settings panel opens.
	/// </summary>
	public GameObject		FPVScriptObject;

	private FPV_GyroscopeAccelerometerScript	GACS;
	
	private bool				orientationMenuEnabled;
	private int					orientationMenuHeight = 40;

	private bool				settingsMenuEnabled;
	private int					settingsMenuHeight =40;
	
	void Start ()
	{
		GACS = FPVScriptObject.GetComponent(typeof(FPV_GyroscopeAccelerometerScript)) as FPV_GyroscopeAccelerometerScript;
	}
	
	void OnGUI ()
	{
		int thisScreenWidth = Screen.width;

		// Layout splits the screen width minus 70 pixels into quarters with integer division; at
		// width 800 that is 730 / 4 = 182, so this column starts at 40 + 3 * 182 = 586, is 202
		// wide and ends 12 pixels from the right edge.
		if (!Application.isEditor)
		{
			// Button for choosing orientation
			if (GUI.Button (new Rect (40 + 3 * (thisScreenWidth - 70) / 4, 10, 20 + (thisScreenWidth - 70) / 4, 40), "Orientation: " + Screen.orientation))
				orientationMenuEnabled = !orientationMenuEnabled;
			
			// Show orientation Menu
			if (orientationMenuEnabled)
			{
				GUI.Box (new Rect (40 + 3 * (thisScreenWidth - 70) / 4, 55, 20 + (thisScreenWidth - 70) / 4, 240), "");
				
				// Buttons for rotation
				if (GUI.Button (new Rect (50 + 3 * (thisScreenWidth - 70) / 4, 60, (thisScreenWidth - 70) / 4, 50), "Portrait"))
					Screen.orientation = ScreenOrientation.Portrait;
				if (GUI.Button (new Rect (50 + 3 * (thisScreenWidth - 70) / 4, 120, (thisScreenWidth - 70) / 4, 50), "Portrait Upside Down"))
					Screen.orientation = ScreenOrientation.PortraitUpsideDown;
				if (GUI.Button (new Rect (50 + 3 * (thisScreenWidth - 70) / 4, 180, (thisScreenWidth - 70) / 4, 50), "Landscape Left"))
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				if (GUI.Button (new Rect (50 + 3 * (thisScreenWidth - 70) / 4, 240, (thisScreenWidth - 70) / 4, 50), "Landscape Right"))
					Screen.orientation = ScreenOrientation.LandscapeRight;
			}
			else
				orientationMenuHeight = 40;
			
	
		}
		
		// Button for chosing settings menu
		if (GUI.Button (new Rect (10, 10, 20 + (thisScreenWidth - 70) / 4, 40), "Settings" ))
			settingsMenuEnabled = !settingsMenuEnabled;
		
		// Show settings Menu
		if (settingsMenuEnabled)
		{
			GUI.Box (new Rect (10 , 55, 20 + (thisScreenWidth - 70) / 4, 305), "");
			
			// The ON and OFF buttons share one rect and their conditions exclude each other, so
			// only one is drawn; turning the gyroscope off turns the accelerometer on, and turning
			// it on turns the accelerometer off.
			if (SystemInfo.supportsGyroscope && GACS.gyroscopeEnabled && GUI.Button (new Rect (20, 60, (thisScreenWidth - 70) / 4, 50), "Gyroscope: ON"))
			{
				GACS.gyroscopeEnabled = false;
				GACS.accelerometerEnabled = true;
			}
			
			if (SystemInfo.supportsGyroscope && !GACS.gyroscopeEnabled && GUI.Button (new Rect (20, 60, (thisScreenWidth - 70) / 4, 50), "Gyroscope: OFF"))
			{
				GACS.gyroscopeEnabled = true;
				GACS.accelerometerEnabled = false;
			}

			// Its return value is ignored, so this button only reports that no gyroscope exists.
			if (!SystemInfo.supportsGyroscope)
					GUI.Button (new Rect (20, 60, (thisScreenWidth - 70) / 4, 50), "Gyroscope: n/a");
			
			if (GACS.accelerometerEnabled && GUI.Button (new Rect (20, 120, (thisScreenWidth - 70) / 4, 50), "Accelerometer: ON"))
				GACS.accelerometerEnabled = false;
			
			if (!GACS.accelerometerEnabled && GUI.Button (new Rect (20, 120, (thisScreenWidth - 70) / 4, 50), "Accelerometer: OFF"))
				GACS.accelerometerEnabled = true;
			
			GUI.Box (new Rect (20, 190, (thisScreenWidth - 70) / 4, 25), "Accel Smoothing = " + GACS.accelerometerSmoothing);
			if (GUI.Button (new Rect (25, 220, (thisScreenWidth - 70) / 8 - 10, 45), "-"))
				GACS.accelerometerSmoothing -= 0.025f;
			
			if (GUI.Button (new Rect (25 + (thisScreenWidth - 70) / 8, 220, (thisScreenWidth - 70) / 8 - 10, 45), "+"))
				GACS.accelerometerSmoothing += 0.025f;
			
			// Clamping runs on every OnGUI pass, so a step past a bound stops at it, e.g. 0.99 +
			// 0.025 gives 1.
			GACS.accelerometerSmoothing = Mathf.Clamp (GACS.accelerometerSmoothing, 0f, 1f);

			GUI.Box (new Rect (20, 280, (thisScreenWidth - 70) / 4, 25), "Horizon Pitch = " + GACS.horizonPitchAngle);
			if (GUI.Button (new Rect (25, 310, (thisScreenWidth - 70) / 8 - 10, 45), "-"))
				GACS.horizonPitchAngle -= 5;
			
			if (GUI.Button (new Rect (25 + (thisScreenWidth - 70) / 8, 310, (thisScreenWidth - 70) / 8 - 10, 45), "+"))
				GACS.horizonPitchAngle += 5;
			
			// Five-degree steps stay within -40 to 40.
			GACS.horizonPitchAngle = Mathf.Clamp (GACS.horizonPitchAngle, -40f, 40f);
		}
	}
}
