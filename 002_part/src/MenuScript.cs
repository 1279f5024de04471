/*
 * Shows a top-left menu button; a click loads LoaderScene and calls the static menuClicked method
 * on the Android Java class bound in Start.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour
{
	private ImageButton menuButton;
	private AndroidJavaClass jc;

	private void Start ()
	{
		menuButton = new ImageButton("menu", "menu_click", 0, 0);
		jc = new AndroidJavaClass("com.quarito.Valvivia.UnityActivity");
	}
	
	private void Update ()
	{
	}

	private void OnGUI()
	{
		bool clicked = menuButton.Button(); 
		if(clicked)
		{
            Application.LoadLevel("LoaderScene");

            Debug.Log("menu clicked");
            jc.CallStatic("menuClicked");
		}
	}
}
