using UnityEngine;
using System.Collections;

public delegate void OnScreenSizeChange();

public class ScaleManager : MonoBehaviour {

	private static ScaleManager instance;

	int lastWidth = 0;
	int lastHeight = 0;

	Vector2 lastScreenSize;

	public static OnScreenSizeChange onScreenSizeChanged;

	bool showRatioWindows = false;
	Texture2D background;
	
	//https://support.google.com/googleads/answer/6275293?hl=en
	//three times the width: three times the high = 1,33333..
	float minimumRatio = 4f/3f; //https://support.google.com/googleads/answer/6275293?hl=en

	// Use this for initialization
	void Start () {

		// Tools.ResizeSkin runs on every size change, before the ratio check.
		onScreenSizeChanged += Tools.ResizeSkin;

		StartCoroutine (check_for_resize());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator check_for_resize()
	{
		//store the screen width
		lastWidth = Screen.width;
		lastHeight = Screen.height;      
		// The size the game starts with is checked once here; later sizes on each change.
		showRatioWindows = ((float)Screen.width / (float)Screen.height) < minimumRatio;
		
		// Polls every 0.3 seconds for the life of the object.
		while (true) 
		{
			if (lastWidth != Screen.width || lastHeight != Screen.height)  //resize comparison 
			{
				// With no subscribers the stored size is not updated, so the change is seen again
				// on the next poll.
				if (onScreenSizeChanged != null){

					onScreenSizeChanged();

					lastWidth = Screen.width;
					lastHeight = Screen.height;

					Debug.Log("Ratio "+((float)Screen.width / (float)Screen.height));
					// Below a 4:3 width-to-height ratio the blocking window is shown; for example
					// 1024x768 gives exactly 1.333 and passes, while 768x1024 gives 0.75 and is
					// blocked.
					if( ((float)Screen.width / (float)Screen.height) < minimumRatio){
						showRatioWindows = true;
					}else{
						showRatioWindows = false;
					}
				}
			}
			yield return new WaitForSeconds(0.3f); //timer interval
		}
	}

	void Awake() {
		
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			DontDestroyOnLoad (gameObject);
		}
		instance = this;
	}

	void OnGUI(){

		GUI.skin = Tools.GetGUISkin ();
	
		if(showRatioWindows){

			// This changes the shared skin style itself, so every user of "loading" gets the
			// centred black background.
			GUIStyle backStyle = GUI.skin.GetStyle("loading");
			backStyle.alignment = TextAnchor.MiddleCenter;

			// The texture is created once, on the first OnGUI call that shows the window.
			if(background == null){
				background = new Texture2D(1, 1);
				background.wrapMode = TextureWrapMode.Repeat;
				background.SetPixel(0, 0, Color.black);
				background.Apply();
			}

			backStyle.normal.background = background;

			// Full-screen window with id 1000 covers the whole game until the ratio is restored.
			GUILayout.Window(1000, new Rect(0, 0, Screen.width, Screen.height), RatioWindow, string.Empty, backStyle);
		}
	}

	private void RatioWindow(int windowID)
	{
		Debug.Log("Ratio Window");

		GUILayout.FlexibleSpace ();

		GUILayout.BeginVertical ();

		GUILayout.FlexibleSpace ();

		GUILayout.Label ("Expand the window to resume.");

		GUILayout.FlexibleSpace ();
		
		GUILayout.EndVertical();

		GUILayout.FlexibleSpace ();
	}
}
