using UnityEngine;

public class NoMarkerButton : MonoBehaviour
{
    private ImageButton noMarkerButton;

	private void Start ()
    {
        noMarkerButton = new ImageButton("noprint", "noprint_click", 410, 283);
	}
	
	private void Update ()
    {
	
	}

    private void OnGUI()
    {
        // This only records the request in PlayerPrefs. SceneLoader's Update loads the scene.
        if (noMarkerButton.Button())
        {
            PlayerPrefs.SetString("SceneName", "outer-nomarker");
            PlayerPrefs.SetInt("ChangeScene", 1);
        }
    }

}
