/*
 * Lets the user pick a wheel material and a body paint through two pickers. Each picker is a strip
 * of five slots over a longer list of image names, with previous and next arrows. rimsButton and
 * coloursButton each open one picker and close the other, and NowSelecting reports whether either
 * is open. OnGUI fills the slots from the current start index on each pass and applies a clicked
 * choice. Update lets a horizontal swipe over a strip move that index, and blends the chassis
 * material towards the last chosen paint over one second.
 */
using UnityEngine;
using System.Collections.Generic;

public class RimsAndColoursButtons : MonoBehaviour
{
    public GameObject Chassis;
    public GameObject Wheels;
	public Material[] Colours;
	public Material[] Rims;

    /// <summary>
    /// Slot images come from these names, and a picked slot's position in the list also indexes
    /// Rims or Colours, so Rims needs at least 10 entries and Colours at least 12.
    /// </summary>
    private string[] rimNames = { "rims_01", "rims_02", "rims_03", "rims_04", "rims_05", "rims_06", "rims_07", "rims_08", "rims_09", "rims_10" };
    private string[] colourNames = { "colours_01", "colours_02", "colours_03", "colours_04", "colours_05", "colours_06", "colours_07", "colours_08", "colours_09", "colours_10", "colours_11", "colours_12" };

    private ImageButton rimsButton;
    private ImageButton coloursButton;

    /// <summary>
    /// Their Enabled flags record which picker is open.
    /// </summary>
    private ImageView rimsBackground;
    private ImageView coloursBackground;

    private ImageView colour0Title;
    private ImageView colour1Title;
    private ImageView colour2Title;
    private ImageView colour3Title;
    private ImageView colour4Title;
    private ImageView colour5Title;
    private ImageView colour6Title;
    private ImageView colour7Title;
	private ImageView colour8Title;
	private ImageView colour9Title;
	private ImageView colour10Title;
	private ImageView colour11Title;
    
    /// <summary>
    /// Indexed by colourSelected, so entry i goes with Colours[i].
    /// </summary>
    private List<ImageView> colourTitles;

    /// <summary>
    /// First rim name shown in the strip, kept between 0 and 5 so that rimIndex + 4 stays inside
    /// rimNames.
    /// </summary>
    private int rimIndex;
    
	private ImageButton rim0Button;
	private ImageButton rim1Button;
	private ImageButton rim2Button;
	private ImageButton rim3Button;
	private ImageButton rim4Button;
	private ImageButton rimNextButton;
	private ImageButton rimPrevButton;

    /// <summary>
    /// The same for the colour strip, kept between 0 and 7 for the 12 colour names.
    /// </summary>
    private int colourIndex;
    
    private ImageButton colour0Button;
	private ImageButton colour1Button;
	private ImageButton colour2Button;
	private ImageButton colour3Button;
	private ImageButton colour4Button;
	private ImageButton colourNextButton;
	private ImageButton colourPrevButton;
	/// <summary>
	/// Starts at 8, matching the paint that Start puts on the chassis and the title that is drawn
	/// first.
	/// </summary>
	private int colourSelected = 8;

	/// <summary>
	/// Seconds since the last colour pick; Update turns this into the blend fraction.
	/// </summary>
	private float m_t 					= 0.0f;
	private float lerpDuration 			= 1.0f;

	/// <summary>
	/// Target paint for the blend. Start sets it to the chassis's own material, so nothing visibly
	/// changes until a pick.
	/// </summary>
	private Material lerpMaterial;
    
    /// <summary>
    /// Gets a value indicating whether now selecting something.
    /// </summary>
    /// <value><c>true</c> if now selecting; otherwise, <c>false</c>.</value>
    public bool NowSelecting
    {
        get
        {
            // ObjectRotation reads this to ignore drags while a picker is open.
            return coloursBackground.Enabled || rimsBackground.Enabled;
        }
    }

	private void Start ()
    {
		Chassis.renderer.material = Colours[colourSelected];
		lerpMaterial = Chassis.renderer.material;

        rimsButton        = new ImageButton("rims",    "rims_click",    507, Screen.height - 56);
        coloursButton     = new ImageButton("colours", "colours_click", 0, Screen.height - 56);

        rimsBackground    = new ImageView("colours_rims_bgr", 0, 200);
        coloursBackground = new ImageView("colours_rims_bgr", 0, 200);
        
        rimsBackground.Enabled    = false;
        coloursBackground.Enabled = false;

        // The rim and colour strips share the same slot positions, and only one picker is open at
        // a time.
        var y        = Screen.height - 56;
        
		// Slot images are set on every OnGUI pass from the current index.
		rim0Button      = new ImageButton(string.Empty, 166, y);
        rim1Button      = new ImageButton(string.Empty, 222, y);
        rim2Button      = new ImageButton(string.Empty, 278, y);
        rim3Button      = new ImageButton(string.Empty, 334, y);
        rim4Button      = new ImageButton(string.Empty, 390, y);
        rimPrevButton   = new ImageButton("arrows_back",    "arrows_back_click",    110, Screen.height - 56);
        rimNextButton   = new ImageButton("arrows_next",    "arrows_next_click",    446, Screen.height - 56);

		var y1                     = Screen.height - 56;
        
		colour0Button           		= new ImageButton(string.Empty,  166, y1);
		colour1Button           		= new ImageButton(string.Empty,  222, y1);
		colour2Button           		= new ImageButton(string.Empty,  278, y1);
		colour3Button           		= new ImageButton(string.Empty,  334, y1);
		colour4Button           		= new ImageButton(string.Empty,  390, y1);
        colourPrevButton            = new ImageButton("arrows_back", "arrows_back_click",    110, Screen.height - 56);
		colourNextButton            = new ImageButton("arrows_next", "arrows_next_click",    446, Screen.height - 56);


        var x        = Screen.width - 165;
        
        // All titles share the top-right spot, and only the one for colourSelected is drawn.
        colour0Title = new ImageView("01_amalfi",   x, 0);
        colour1Title = new ImageView("02_brilliant", x, 0);
        colour2Title = new ImageView("03_glacier",   x, 0);
        colour3Title = new ImageView("04_icesilver", x, 0);
        colour4Title = new ImageView("05_monsoon",   x, 0);
		colour5Title = new ImageView("06_platinum",   x, 0);
		colour6Title = new ImageView("07_caribou",   x, 0);
		colour7Title = new ImageView("08_sphere",   x, 0);
		colour8Title = new ImageView("09_cobalt",   x, 0);
		colour9Title = new ImageView("10_samoa",   x, 0);
		colour10Title = new ImageView("11_daytona",   x, 0);
		colour11Title = new ImageView("12_phantom",   x, 0);
		
        colourTitles = new List<ImageView>();
        colourTitles.Add(colour0Title);
        colourTitles.Add(colour1Title);
        colourTitles.Add(colour2Title);
        colourTitles.Add(colour3Title);
        colourTitles.Add(colour4Title);
		colourTitles.Add(colour5Title);
		colourTitles.Add(colour6Title);
		colourTitles.Add(colour7Title);
		colourTitles.Add(colour8Title);
		colourTitles.Add(colour9Title);
		colourTitles.Add(colour10Title);
		colourTitles.Add(colour11Title);
	}

	private void Update ()
	{
		m_t += Time.deltaTime;
		// Mathf.Lerp clamps its fraction, so perc is m_t / lerpDuration capped at 1; 0.25 seconds
		// after a pick, perc is 0.25.
		float perc = Mathf.Lerp(0.0f, 1.0f, m_t/lerpDuration);
		// Each frame blends from the chassis's current state, so the change compounds and is
		// complete once perc reaches 1 at one second.
		Chassis.renderer.material.Lerp(Chassis.renderer.material, lerpMaterial, perc);

		if (Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);

			if(touch.phase == TouchPhase.Began) {}
			else if(touch.phase == TouchPhase.Moved)
			{
				// Touch positions count y from the bottom while GUI rectangles count from the top,
				// so y is flipped before hit-testing.
				var touchPosition = new Vector2(touch.position.x, Screen.height - touch.position.y);

                if (coloursBackground.Enabled)
                {
                    if (colourPrevButton.PointInside(touchPosition)
                        || colour0Button.PointInside(touchPosition)
                        || colour1Button.PointInside(touchPosition)
                        || colour2Button.PointInside(touchPosition)
                        || colour3Button.PointInside(touchPosition)
                        || colour4Button.PointInside(touchPosition)
                        || colourNextButton.PointInside(touchPosition))
                    {
                        // Only drags of more than 10 pixels per frame in x count. A rightward
                        // swipe lowers the index by one to show earlier colours, and the clamp
                        // holds it between 0 and 7.
                        if (Mathf.Abs(touch.deltaPosition.x) > 10)
                        {
                            colourIndex = Mathf.Clamp(colourIndex - (int)Mathf.Sign(touch.deltaPosition.x), 0, colourNames.GetLength(0) - 5);
                        }
                    }
                }
                
                if (rimsBackground.Enabled)
                {
                    if (rimPrevButton.PointInside(touchPosition)
                        || rim0Button.PointInside(touchPosition)
                        || rim1Button.PointInside(touchPosition)
                        || rim2Button.PointInside(touchPosition)
                        || rim3Button.PointInside(touchPosition)
                        || rim4Button.PointInside(touchPosition)
                        || rimNextButton.PointInside(touchPosition))
                    {
                        if (Mathf.Abs(touch.deltaPosition.x) > 10)
                        {
                            // With 10 rim names the index stays between 0 and 5, so at 5 a
                            // leftward swipe moves it no further.
                            rimIndex = Mathf.Clamp(rimIndex - (int)Mathf.Sign(touch.deltaPosition.x), 0, rimNames.GetLength(0) - 5);
                        }
                    } 
                }
			}
			else if(touch.phase == TouchPhase.Stationary) {}
			else if(touch.phase == TouchPhase.Ended) {}
		}
	}


    private void OnGUI()
    {
        if (rimsBackground.Enabled)
        {
            // Slots show names rimIndex to rimIndex + 4; at rimIndex 2 they are rims_03 to
            // rims_07.
            rim0Button.SetImage(rimNames[rimIndex]);
            rim1Button.SetImage(rimNames[rimIndex + 1]);
            rim2Button.SetImage(rimNames[rimIndex + 2]);
            rim3Button.SetImage(rimNames[rimIndex + 3]);
            rim4Button.SetImage(rimNames[rimIndex + 4]);

            // The previous arrow is handled only when the index is above 0, and the next arrow
            // only when it is below the last start index, so neither can push the strip out of
            // range.
            if (rimIndex > 0)
            {
                if (rimPrevButton.Button())
                {
                    rimIndex--;
                }
            }

            if (rimIndex < rimNames.GetLength(0) - 5)
            {
                if (rimNextButton.Button())
                {
                    rimIndex++;
                }
            }

            // Slot i selects item rimIndex + i, its position in the whole list.
            if (rim0Button.Button())
            {
                rimClicked(rimIndex);
            }

            if (rim1Button.Button())
            {
                rimClicked(rimIndex + 1);
            }

            if (rim2Button.Button())
            {
                rimClicked(rimIndex + 2);
            }

            if (rim3Button.Button())
            {
                rimClicked(rimIndex + 3);
            }

            if (rim4Button.Button())
            {
                rimClicked(rimIndex + 4);
            }
        }

        if (coloursBackground.Enabled)
        {
            colour0Button.SetImage(colourNames[colourIndex]);
            colour1Button.SetImage(colourNames[colourIndex + 1]);
            colour2Button.SetImage(colourNames[colourIndex + 2]);
            colour3Button.SetImage(colourNames[colourIndex + 3]);
            colour4Button.SetImage(colourNames[colourIndex + 4]);

            if (colourIndex > 0)
            {
                if (colourPrevButton.Button())
                {
                    colourIndex--;
                }
            }
            
            if (colourIndex < colourNames.GetLength(0) - 5)
            {
                if (colourNextButton.Button())
                {
                    colourIndex++;
                }
            }

            if (colour0Button.Button())
            {
                colourClicked(colourIndex);
            }

            if (colour1Button.Button())
            {
                colourClicked(colourIndex + 1);
            }

            if (colour2Button.Button())
            {
                colourClicked(colourIndex + 2);
            }

            if (colour3Button.Button())
            {
                colourClicked(colourIndex + 3);
            }

            if (colour4Button.Button())
            {
                colourClicked(colourIndex + 4);
            }
        }

        // Drawn on every pass, whether or not a picker is open.
        colourTitles[colourSelected].Image();
		
        if (rimsButton.Button())
        {
            Debug.Log("Rims clicked");
            // Opening one picker closes the other, and pressing the same button again closes it.
            rimsBackground.Enabled = rimsBackground.Enabled ? false : true;
            coloursBackground.Enabled = false;
        }
        
        if (coloursButton.Button())
        {
            Debug.Log("Colours clicked");
            coloursBackground.Enabled = coloursBackground.Enabled ? false : true;
            rimsBackground.Enabled = false;
        }
    }
    

	/// <summary>
	/// p_index is a position in both rimNames and Rims; the chosen material goes on the wheels and
	/// the picker closes.
	/// </summary>
	private void rimClicked(int p_index)
	{
		Debug.Log("Rim #" + p_index + " clicked");

		Wheels.renderer.material = Rims[p_index];
		rimsBackground.Enabled = false;
	}

	/// <summary>
	/// Resetting m_t starts a one-second blend to the chosen paint; the method also closes the
	/// picker and switches the shown title.
	/// </summary>
	private void colourClicked(int p_index)
	{
		Debug.Log("Colour #" + p_index + " clicked");

		lerpMaterial = Colours[p_index];
		m_t = 0;

		coloursBackground.Enabled = false;
		colourSelected = p_index;
	}
}
