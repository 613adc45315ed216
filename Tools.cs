/*
 * Static helpers for an immediate-mode GUI menu: they scale rectangles, sizes, textures and one
 * shared GUISkin from a 1280x720 design size to the current Screen size, format loading dots and
 * race times, and start an async level load. GetGUISkin builds the skin once, scales it through
 * ScaleSkin, then records the screen size in targetScreenWidth and targetScreenHeight. ResizeSkin
 * later rescales from that recorded size to the new screen, fires onGUIResized, and records the
 * size again. ScaleHeight and ScaleWidth default to the recorded size, while ResizeGUI(Rect)
 * defaults to the fixed design size.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Callback that ResizeSkin invokes after the skin has been rescaled for a new screen size.
/// </summary>
public delegate void OnGUIResize();

public class Tools : MonoBehaviour {
	#region Fields
	
	//Innnernal
	private const int		 baseTargetScreenWidth	 = 1280;
	/// <summary>
	/// The design resolution that layout values passed to ResizeGUI(Rect) are authored against.
	/// </summary>
	private const int		 baseTargetScreenHeight  = 720;
	private const int		 limitTargetScreenWidth  = 480;
	private const int		 limitTargetScreenHeight = 320;
	
	//Fields
	public static int	    targetScreenWidth		= baseTargetScreenWidth;
	/// <summary>
	/// Resolution the skin was last scaled for; it starts at the design size and is overwritten by
	/// GetGUISkin and ResizeSkin.
	/// </summary>
	public static int	    targetScreenHeight		= baseTargetScreenHeight;
	/// <summary>
	/// Single skin instance, built lazily by GetGUISkin.
	/// </summary>
	private static GUISkin	skin;
	/// <summary>
	/// ResizeSkin invokes this directly, so a handler must be assigned before ResizeSkin is called.
	/// </summary>
	public  static OnGUIResize onGUIResized;
	private static Dictionary<string, int> fz			= null;
	#endregion
	
	#region  gui
	/// <summary>
	/// Maps each coordinate proportionally. With base 1280x720 on a 1920x1080 screen,
	/// Rect(100,50,200,100) becomes (150,75,300,150). In square mode both sides come from the
	/// height ratio, so the aspect ratio is kept.
	/// </summary>
	public static Rect ResizeGUI(Rect _rect, bool square = false, bool squareAdjust = false, bool useBaseTargetSize = true)//Main function to resize GUI position depending on current screen resolution.
	{
		float  ResizedWidth;
		float  ResizedHeight;
		float  AdjustX 			 = 0f;
		int    _targetScreenWidth;
		int    _targetScreenHeight;
		
		if(useBaseTargetSize == true)
		{
			_targetScreenWidth  = baseTargetScreenWidth;
			_targetScreenHeight = baseTargetScreenHeight;
		}
		else
		{
			_targetScreenWidth  = targetScreenWidth;
			_targetScreenHeight = targetScreenHeight;
		}
		
		if(square == true)
		{
			float ratioHeight = _rect.height / _targetScreenHeight;
			float ResizedDimension = (ratioHeight * Screen.height);
			ResizedWidth  = ResizedDimension;
			ResizedHeight = ResizedDimension;
			
			// Shifts x by the gap between the width-scaled width and the square size. For a
			// 200x100 rect on 1920x1200 the square side is 166.67 and the width-scaled width is
			// 300, so x moves right by 133.33.
			if(squareAdjust == true)
			{
				float ratioWidth = _rect.width / _targetScreenWidth;
				float ResizedDimensionW= (ratioWidth * Screen.width);
				AdjustX = ResizedDimensionW - ResizedWidth;
			}
		}
		else
		{
			float ratioWidth = _rect.width / _targetScreenWidth;
			ResizedWidth = (ratioWidth * Screen.width);

			float ratioHeight = _rect.height / _targetScreenHeight;
			ResizedHeight = (ratioHeight * Screen.height);	
		}
		
		float ResizedX = (_rect.x / _targetScreenWidth) * Screen.width + AdjustX;
		float ResizedY = (_rect.y / _targetScreenHeight) * Screen.height;
		return new Rect(ResizedX, ResizedY, ResizedWidth, ResizedHeight);
	}
	
	/// <summary>
	/// Scales against the recorded resolution by default. For example, 100 with a target of 720 on
	/// a 1080-high screen gives 150, rounded to the nearest int.
	/// </summary>
	public static int ScaleHeight(int _Height, bool useBaseTargetSize = false) //Function to get scaled height value to replace current hardcoded height values.
	{
		int _targetScreenWidth;
		int _targetScreenHeight;
		
		if(useBaseTargetSize == true)
		{
			_targetScreenWidth  = baseTargetScreenWidth;
			_targetScreenHeight = baseTargetScreenHeight;
		}
		else
		{
			_targetScreenWidth  = targetScreenWidth;
			_targetScreenHeight = targetScreenHeight;
		}
		
		// The float cast keeps the ratio fractional; integer division would give 0 for any value
		// below the target.
		float ratioHeight = (float)_Height / _targetScreenHeight;
		float ResizedHeight = (ratioHeight * Screen.height);
		
		return Mathf.RoundToInt(ResizedHeight);
		
	}
	
	/// <summary>
	/// Same as ScaleHeight but uses the width ratio. For example, 64 with a target of 1280 on a
	/// 1920-wide screen gives 96.
	/// </summary>
	public static int ScaleWidth(int _Width, bool useBaseTargetSize = false) //Function to get scaled width value to replace current hardcoded width values..
	{
		int _targetScreenWidth;
		int _targetScreenHeight;
			
		if(useBaseTargetSize == true)
		{
			_targetScreenWidth  = baseTargetScreenWidth;
			_targetScreenHeight = baseTargetScreenHeight;
		}
		else
		{
			_targetScreenWidth  = targetScreenWidth;
			_targetScreenHeight = targetScreenHeight;
		}
		
		float ratioWidth = (float)_Width / _targetScreenWidth;
		float ResizedWidth = (ratioWidth * Screen.width);
		return Mathf.RoundToInt(ResizedWidth);
		
	}
	
	/// <summary>
	/// Both new dimensions come from the height ratio, so the result is square whatever the source
	/// aspect. A 64px-high texture with target 720 on a 1080 screen and scale 1 becomes 96x96.
	/// </summary>
	public static Texture2D ResizeGUI(Texture2D _texture, float scale = 1) // Function to resize textures.
	{
		float ratioHeight	   = (float)_texture.height / targetScreenHeight;
		int newHeight		   = Mathf.RoundToInt(ratioHeight * Screen.height * scale);
		int newWidth		   = Mathf.RoundToInt(ratioHeight * Screen.height * scale);
		return ScaleTexture(_texture, newWidth, newHeight);
	}
	
	/// <summary>
	/// Fills every destination pixel by bilinear sampling of the source at normalized coordinates.
	/// The source texture must be readable for GetPixelBilinear to work.
	/// </summary>
	public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight) // Function to scale textures.
	{
		Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
		Color[] rpixels  = result.GetPixels(0);
		float incX = 1f / targetWidth;
		float incY = 1f / targetHeight;
		// Only mip level 0 is written; Apply then rebuilds the remaining mip levels from it.
		for(int px = 0; px < rpixels.Length; px++) 
		{
        	// Column is px % targetWidth and row is px / targetWidth. Each is multiplied by the
        	// reciprocal size to get a 0..1 UV.
        	rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * Mathf.Floor(px / targetWidth));
		}
		result.SetPixels(rpixels,0);
		result.Apply();
		return result;
	}
	#endregion GUI
	

	#region Font
	public static void ScaleFontSize() 
	{
	}
	
	/// <summary>
	/// A "th" key loads the Thai font and every other key loads the default font. If Resources.Load
	/// finds nothing, the skin keeps its current font. Calling GetGUISkin creates the skin first if
	/// it does not exist yet.
	/// </summary>
	public static void UpdateGUISkinDefaultFont(string languageKey)
	{
		GUISkin skin = GetGUISkin();
		Font fontToUse = null;
		
		switch(languageKey)
		{
			case "th":
				fontToUse = (Font)Resources.Load("Fonts/NotoSansThai-Regular");
				break;
			
			default:
				fontToUse = (Font)Resources.Load("Fonts/NotoSans-Regular");
				break;
		}
		
		if(fontToUse != null)
		{
			skin.font = fontToUse;
		}
	}
	#endregion
	
	#region Skin
	public static GUISkin GetGUISkin()//Fucntion to avoid reinstantiating skin every frame/ every onGUI Call.
	{
		// The Unity Object bool conversion is false when the reference is null or destroyed, so a
		// destroyed skin is rebuilt too.
		if(skin == false) 
		{
			skin = Instantiate(Resources.Load("Textures/GUI/MenuSkin")) as GUISkin;
			// ScaleSkin must run before the targets are overwritten, because it divides by them.
			// On the first build that means scaling from 720 to Screen.height.
			ScaleSkin();
			targetScreenWidth  = Screen.width;
			targetScreenHeight = Screen.height;
		}
		return skin;
	}
	
	/// <summary>
	/// Multiplies each listed size by Screen.height / targetScreenHeight, relative to the skin's
	/// current values. Running it twice without updating the targets compounds the scaling.
	/// FindStyle yields null for a name missing from the skin asset, and the access then throws.
	/// </summary>
	private static void ScaleSkin()
	{
		skin.label.fontSize							= Mathf.RoundToInt((float)skin.label.fontSize/ targetScreenHeight * Screen.height);
		skin.box.fontSize							= Mathf.RoundToInt((float)skin.box.fontSize/ targetScreenHeight * Screen.height);
		skin.button.fontSize						= Mathf.RoundToInt((float)skin.button.fontSize/ targetScreenHeight * Screen.height);
		// fixedHeight is already a float, so no cast is needed here.
		skin.button.fixedHeight						= Mathf.RoundToInt(skin.button.fixedHeight/ targetScreenHeight * Screen.height);
		
		skin.FindStyle("darkWindow").fontSize  		= Mathf.RoundToInt((float)skin.FindStyle("darkWindow").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("timeAttackBox").fontSize  	= Mathf.RoundToInt((float)skin.FindStyle("timeAttackBox").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("timeAttackBoxTime").fontSize  	= Mathf.RoundToInt((float)skin.FindStyle("timeAttackBoxTime").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("darkWindowDigital").fontSize  		= Mathf.RoundToInt((float)skin.FindStyle("darkWindowDigital").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("buttonFB").fontSize  		= Mathf.RoundToInt((float)skin.FindStyle("buttonFB").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("buttonRed").fontSize  		= Mathf.RoundToInt((float)skin.FindStyle("buttonRed").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("buttonFB").fixedHeight		= Mathf.RoundToInt(skin.FindStyle("buttonFB").fixedHeight/ targetScreenHeight * Screen.height);
		skin.FindStyle("buttonGPlus").fixedHeight		= Mathf.RoundToInt(skin.FindStyle("buttonGPlus").fixedHeight/ targetScreenHeight * Screen.height);
		skin.FindStyle("buttonGPlus").fontSize  		= Mathf.RoundToInt((float)skin.FindStyle("buttonGPlus").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("loading").fontSize  		= Mathf.RoundToInt((float)skin.FindStyle("loading").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("buttonPlay").fontSize  		= Mathf.RoundToInt((float)skin.FindStyle("buttonPlay").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("textarea").fontSize  		= Mathf.RoundToInt((float)skin.FindStyle("textarea").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("helpText").fontSize  		= Mathf.RoundToInt((float)skin.FindStyle("helpText").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("statText").fontSize			= Mathf.RoundToInt((float)skin.FindStyle("statText").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("noBGNoBorder").fontSize	    = Mathf.RoundToInt((float)skin.FindStyle("noBGNoBorder").fontSize/ targetScreenHeight * Screen.height);
		skin.FindStyle("darkWindowRight").fontSize  = Mathf.RoundToInt((float)skin.FindStyle("darkWindowRight").fontSize/ targetScreenHeight * Screen.height);
		
		// Width is set from the old height before the height is overwritten, so both get the same
		// scaled value and the icon stays square. Swapping these two lines would scale the width
		// twice.
		skin.FindStyle("buttonIconGreen").fixedWidth= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("buttonIconGreen").fixedHeight));
		skin.FindStyle("buttonIconGreen").fixedHeight= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("buttonIconGreen").fixedHeight));
		
		skin.FindStyle("buttonIconOrange").fixedWidth= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("buttonIconOrange").fixedHeight));
		skin.FindStyle("buttonIconOrange").fixedHeight= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("buttonIconOrange").fixedHeight));
		skin.FindStyle("buttonIconOrange").fontSize  		= Mathf.RoundToInt((float)skin.FindStyle("buttonIconOrange").fontSize/ targetScreenHeight * Screen.height);
		
		skin.FindStyle("buttonIconRed").fixedWidth= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("buttonIconRed").fixedHeight));
		skin.FindStyle("buttonIconRed").fixedHeight= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("buttonIconRed").fixedHeight));
		
		skin.FindStyle("buttonIconBlue").fixedWidth= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("buttonIconBlue").fixedHeight));
		skin.FindStyle("buttonIconBlue").fixedHeight= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("buttonIconBlue").fixedHeight));
		
		skin.FindStyle("buttonIconNoBg").fixedWidth= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("buttonIconNoBg").fixedHeight));
		skin.FindStyle("buttonIconNoBg").fixedHeight= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("buttonIconNoBg").fixedHeight));

		skin.FindStyle("textureProfileFB").fixedHeight= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("textureProfileFB").fixedHeight));
		skin.FindStyle("textureProfileFB").fixedWidth= ScaleHeight(Mathf.RoundToInt(skin.FindStyle("textureProfileFB").fixedWidth));

		
		// Scrollbar widths follow the horizontal ratio rather than the vertical one.
		skin.verticalScrollbar.fixedWidth		 = ScaleWidth(Mathf.RoundToInt(skin.verticalScrollbar.fixedWidth));
		skin.verticalScrollbarThumb.fixedWidth		 = ScaleWidth(Mathf.RoundToInt(skin.verticalScrollbarThumb.fixedWidth));
		
	}
	
	/// <summary>
	/// Call this after the screen size changes; it scales from the previous recorded size and then
	/// records the new one.
	/// </summary>
	public static void ResizeSkin()
	{
		ScaleSkin();
		onGUIResized();
		targetScreenWidth   = Screen.width;
		targetScreenHeight	= Screen.height;
		
	}
	#endregion
	
	#region Misc
	/// <summary>
	/// Time.time % 3 floors to 0, 1 or 2 as seconds pass, which appends one, two or three dots.
	/// MainMenu's instance must exist to supply the localized word.
	/// </summary>
	public static string GetLoadingText ()
	{
		int cnt = Mathf.FloorToInt (Time.time%3);
		string str = MainMenu.GetInstance().Localizer.Get("loading");
		if (cnt == 0)
					str += ".";
		if (cnt == 1)
					str += "..";
		if (cnt == 2)
					str+= "...";
		return str;
	}
	
	/// <summary>
	/// Formats seconds as mm:ss:fff. For example, 75.4567 gives 01:15:456. Minutes are not wrapped,
	/// so they widen past two digits after 99.
	/// </summary>
	public static string GetTrackTimeFormat(float _time)
	{
		int minutes = Mathf.FloorToInt(_time) / 60;
		int seconds = Mathf.FloorToInt(_time) % 60;
		int milliseconds = Mathf.FloorToInt(_time * 1000);
		milliseconds %= 1000;
		return string.Format("{0:00}:{1:00}:{2:000}",  minutes, seconds,milliseconds);
	}
	
	/// <summary>
	/// Takes milliseconds. For example, 75456 becomes 75.456 seconds; float conversion may lose one
	/// millisecond in the last field.
	/// </summary>
	public static string GetTrackTimeFormat(long _time)
	{
		float convertedTime = _time / 1000f;
		return GetTrackTimeFormat(convertedTime);
	}
	
	public static string GetLoadingAnimatedDot()
	{
		// Uses real time, so timeScale has no effect. The value steps every 0.2 seconds through 0
		// to 3 dots.
		int currentStep = Mathf.RoundToInt(Time.realtimeSinceStartup * 5) % 4;
		string dot 		= string.Empty;
		switch(currentStep)
		{
			case 0:
				dot = string.Empty;
				break;
			case 1:
				dot = ".";
				break;
			case 2:
				dot = "..";
				break;
			case 3:
				dot = "...";
				break;
					
		};
		
		return dot;
	}
	
	/// <summary>
	/// Must be run with StartCoroutine; yielding the AsyncOperation suspends until the level has
	/// loaded.
	/// </summary>
	public static IEnumerator LoadGameLevel( string levelName )
	{
		AsyncOperation async = Application.LoadLevelAsync( levelName );
		yield return async;
		Debug.Log("Loading complete");
	}
	#endregion
	
}
