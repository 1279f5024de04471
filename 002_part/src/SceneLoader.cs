using UnityEngine;

public class SceneLoader : MonoBehaviour {

	private AndroidJavaClass jc;
	
	// Use this for initialization
	void Start () {
		jc = new AndroidJavaClass("com.quarito.Valvivia.UnityActivity");
		Debug.Log("Scene loaded");
		// Tells the Java activity that this scene has started.
		jc.CallStatic ("sceneLoaded");
	}

	// Update is called once per frame
	void Update () {
		// Takes up a change that NoMarkerButton recorded in PlayerPrefs.
		if (PlayerPrefs.GetInt("ChangeScene") == 1) {
			PlayerPrefs.SetInt("ChangeScene", 0);
			ChangeScene(PlayerPrefs.GetString("SceneName"));
		}
	}

	/// <summary>
	/// Maps a request name to one of three scenes. Any other name loads nothing, and a null name
	/// throws.
	/// </summary>
	void ChangeScene(string sceneName)
	{
		if (sceneName.Equals ("outer-marker")) {
			Debug.Log("Loading: outer-marker");
			Application.LoadLevel("OuterScene-Marker");
		} else if (sceneName.Equals ("outer-nomarker")) {
			Debug.Log("Loading: outer-nomarker");
			Application.LoadLevel("OuterScene-NoMarker");
		} else if (sceneName.Equals ("inner")) {
			Debug.Log("Loading: inner");
			Application.LoadLevel("InnerScene");
		}
	}
}
