/*
 * Draws one splash image on every GUI pass, placed 360 px left of and 240 px above the screen
 * centre.
 */
using UnityEngine;

public class CustomSplash : MonoBehaviour
{
    private ImageView splash;

	private void Start ()
    {
        splash = new ImageView("custom_splash", Screen.width / 2 - 360, Screen.height / 2 - 240);
	}
	
	private void Update ()
    {
	
	}

    public void OnGUI()
    {
        splash.Image();
    }
}
