/*
 * Switches the lens flares on two assigned objects with a pair of buttons that share one spot near
 * the bottom-right corner. Their Enabled flags are always set opposite, starting with the lights
 * off, and each click swaps the flags and switches both flares together.
 */
using UnityEngine;

public class LightsScript : MonoBehaviour
{
    public GameObject LeftFlare;
    public GameObject RightFlare;

    private ImageButton lightsOff;
    private ImageButton lightsOn;

	private void Start ()
    {
        lightsOff = new ImageButton("lights_off", Screen.width - 105, Screen.height - 56);
        lightsOn  = new ImageButton("light_on", Screen.width - 105, Screen.height - 56);

        lightsOff.Enabled = true;
        lightsOn.Enabled = false;
        enableLights(false);
	}
	
	private void Update ()
    {
	
	}
    
    private void OnGUI()
    {
        bool clicked = lightsOff.Button();
        
        if (clicked)
        {
            Debug.Log("switch on");
            lightsOff.Enabled = false;
            lightsOn.Enabled = true;

            enableLights(true);
        }

        clicked = lightsOn.Button();
        if (clicked)
        {
            Debug.Log("switch off");
            lightsOn.Enabled = false;
            lightsOff.Enabled = true;

            enableLights(false);
        }
    }

    private void enableLights(bool p_enable)
    {
        // Both objects need a LensFlare component, and each gets the same flag so the two flares
        // never differ.
        LeftFlare.GetComponent<LensFlare>().enabled = p_enable;
        RightFlare.GetComponent<LensFlare>().enabled = p_enable;
    }
}
