/*
 * Swaps the materials of an environment object between four panoramas through a popup panel. A
 * globe button near the bottom-right corner shows or hides the panel. While the panel is shown,
 * its background and four place buttons are drawn, and a click assigns the matching material array
 * and closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanoSwitcher : MonoBehaviour
{
    public GameObject Environment;
    public Material[] Pano0;
    public Material[] Pano1;
    public Material[] Pano2;
	public Material[] Pano3;

    private List<Material[]> Panos;

    private ImageButton globeButton;
    private ImageView switcherBg;

	private ImageButton place0Button;

    private ImageButton place1Button;

    private ImageButton place2Button;
    
    private ImageButton place3Button;

	private void Start()
    {
        // List order gives each place button its index, so button i picks Panos[i] and every Pano
        // array must be assigned.
        Panos = new List<Material[]>();
        Panos.Add(Pano0);
        Panos.Add(Pano1);
        Panos.Add(Pano2);
		Panos.Add(Pano3);

        globeButton  = new ImageButton("globe_icon", "globe_icon_click", Screen.width - 56, Screen.height - 56);
        switcherBg   = new ImageView("helyszinek_bgr", Screen.width / 2 - 165, Screen.height / 2 - 113);

		// The four buttons stack 38 pixels apart: at y, y + 38, y + 76 and y + 114.
		var x        = Screen.width / 2 - 116;
        var y        = Screen.height / 2 - 66;
        var offset   = 38;

        place0Button = new ImageButton("helyszinek_marina_day",   "helyszinek_marina_day_click", x, y);
        place1Button = new ImageButton("helyszinek_padang",       "helyszinek_padang_click",     x, y + offset);
        place2Button = new ImageButton("helyszinek_shanton",      "helyszinek_shanton_click",    x, y + offset * 2);
		place3Button = new ImageButton("helyszinek_marina_night", "helyszinek_marina_night_click", x, y + offset * 3);

        switcherBg.Enabled = false;
    }

	private void Update()
    {
	
	}
	
	private void OnGUI()
    {
        // The background is drawn before the buttons so the buttons appear on top of it.
        if (switcherBg.Enabled)
        {
            switcherBg.Image();

            if (place0Button.Button())
            {
                placeClicked(0);
            }
			
			if (place1Button.Button())
			{
				placeClicked(1);
			}

			if (place2Button.Button())
			{
				placeClicked(2);
			}
            
            if (place3Button.Button())
            {
                placeClicked(3);
            }
        }

        if (globeButton.Button())
        {
            // The globe is handled after the panel, so a panel opened here is first drawn on the
            // next OnGUI call.
            switcherBg.Enabled = switcherBg.Enabled ? false : true;
        }
	}

    private void placeClicked(int p_index)
    {
        Debug.Log("Panorama #" + p_index + " clicked");
		
		Environment.renderer.materials = Panos[p_index];
        switcherBg.Enabled = false;
    }
}
