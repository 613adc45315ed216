// Stand-in for the Unity 4 engine's immediate-mode GUI (not the engine): no drawing; every label,
// box and button of a frame is recorded in order under its window, and a button returns true in the
// frame when the player clicks it. Style names are looked up without regard to case, as in the engine.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public int fontSize;
		public float fixedWidth;
		public float fixedHeight;
		public bool wordWrap;
		public bool stretchHeight;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			fontSize = other.fontSize;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			wordWrap = other.wordWrap;
			stretchHeight = other.stretchHeight;
			alignment = other.alignment;
			normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
		}

		public static GUIStyle none { get { return new GUIStyle(); } }

		// A string stands for the current skin's style of that name.
		public static implicit operator GUIStyle(string styleName) { return GUI.skin.GetStyle(styleName); }
	}

	public sealed class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle textArea = new GUIStyle { name = "textarea" };
		public GUIStyle window = new GUIStyle { name = "window" };
		public GUIStyle verticalScrollbar = new GUIStyle { name = "verticalscrollbar" };
		public GUIStyle verticalScrollbarThumb = new GUIStyle { name = "verticalscrollbarthumb" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		IEnumerable<GUIStyle> All()
		{
			yield return label;
			yield return box;
			yield return button;
			yield return textArea;
			yield return window;
			yield return verticalScrollbar;
			yield return verticalScrollbarThumb;
			foreach (GUIStyle s in customStyles)
				yield return s;
		}

		public GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle s in All())
				if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
					return s;
			return null;
		}

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = FindStyle(styleName);
			if (s == null)
			{
				Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
				return GUIStyle.none;
			}
			return s;
		}

		internal override Object Copy()
		{
			GUISkin copy = (GUISkin)MemberwiseClone();
			copy.label = new GUIStyle(label);
			copy.box = new GUIStyle(box);
			copy.button = new GUIStyle(button);
			copy.textArea = new GUIStyle(textArea);
			copy.window = new GUIStyle(window);
			copy.verticalScrollbar = new GUIStyle(verticalScrollbar);
			copy.verticalScrollbarThumb = new GUIStyle(verticalScrollbarThumb);
			copy.customStyles = Array.ConvertAll(customStyles, s => new GUIStyle(s));
			return copy;
		}

		// A skin file is a JSON object: built-in styles by field name, and "customStyles" by name.
		internal static GUISkin Parse(string json)
		{
			GUISkin skin = new GUISkin();
			JsonElement root = JsonDocument.Parse(json).RootElement;
			foreach (JsonProperty p in root.EnumerateObject())
			{
				if (p.Name == "customStyles")
				{
					List<GUIStyle> custom = new List<GUIStyle>();
					foreach (JsonElement e in p.Value.EnumerateArray())
						custom.Add(Fill(new GUIStyle(), e));
					skin.customStyles = custom.ToArray();
				}
				else
				{
					GUIStyle builtIn = skin.FindStyle(p.Name);
					if (builtIn != null)
						Fill(builtIn, p.Value);
				}
			}
			return skin;
		}

		static GUIStyle Fill(GUIStyle s, JsonElement e)
		{
			JsonElement v;
			if (e.TryGetProperty("name", out v)) s.name = v.GetString();
			if (e.TryGetProperty("fontSize", out v)) s.fontSize = v.GetInt32();
			if (e.TryGetProperty("fixedWidth", out v)) s.fixedWidth = v.GetSingle();
			if (e.TryGetProperty("fixedHeight", out v)) s.fixedHeight = v.GetSingle();
			return s;
		}
	}

	public class GUIContent
	{
		public string text = string.Empty;
		public Texture image;

		public GUIContent() { }
		public GUIContent(string text) { this.text = text ?? string.Empty; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text ?? string.Empty; this.image = image; }
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		internal class Drawn
		{
			public int id;
			public string title;
			public Rect rect;
			public List<string> lines = new List<string>();
		}

		static GUISkin current;
		static Drawn screen;
		static Stack<Drawn> open = new Stack<Drawn>();
		static List<Drawn> frame = new List<Drawn>();
		internal static List<Drawn> lastFrame = new List<Drawn>();
		internal static string clickName;
		internal static int clickIndex;
		static int clickSeen;

		public static GUISkin skin
		{
			get { return current ?? (current = new GUISkin { name = "default" }); }
			set { current = value; }
		}

		internal static void BeginFrame()
		{
			frame = new List<Drawn>();
			open.Clear();
			screen = null;
			clickSeen = 0;
		}

		internal static void EndFrame() { lastFrame = frame; }

		internal static string Plain(string text)
		{
			return Regex.Replace(text ?? string.Empty, "</?(color|b|i|size)(=[^>]*)?>", string.Empty);
		}

		static Drawn Target()
		{
			if (open.Count > 0)
				return open.Peek();
			if (screen == null)
			{
				screen = new Drawn { id = -1, title = "screen", rect = new Rect(0, 0, Screen.width, Screen.height) };
				frame.Add(screen);
			}
			return screen;
		}

		internal static void Record(GUIContent content)
		{
			string text = Plain(content.text);
			if (text.Length > 0)
				Target().lines.Add(text);
			else if (content.image != null)
				Target().lines.Add("<" + content.image.name + ">");
		}

		/// <summary>
		/// Unlike the engine, where a button answers true when the mouse is released over it, a
		/// button here answers true only when its plain text or image name equals clickName,
		/// ignoring case, and it is the clickIndex-th such button drawn this frame. clickSeen
		/// restarts at 0 each frame and is raised before the test, so clickIndex 1 picks the first
		/// match. A hit clears clickName, so at most one button answers each click.
		/// </summary>
		internal static bool Button(GUIContent content)
		{
			string text = Plain(content.text);
			string image = content.image != null ? content.image.name : null;
			string shown = text.Length > 0 && image != null ? text + " + " + image : text.Length > 0 ? text : image;
			Target().lines.Add("[" + shown + "]");
			if (clickName == null)
				return false;
			if (!string.Equals(text, clickName, StringComparison.OrdinalIgnoreCase) && !string.Equals(image, clickName, StringComparison.OrdinalIgnoreCase))
				return false;
			clickSeen++;
			if (clickSeen != clickIndex)
				return false;
			clickName = null;
			return true;
		}

		internal static Rect Window(int id, Rect rect, WindowFunction func, string title)
		{
			Drawn w = new Drawn { id = id, title = Plain(title), rect = rect };
			frame.Add(w);
			open.Push(w);
			try { func(id); }
			finally { open.Pop(); }
			// The rect comes back exactly as passed in, whereas the engine returns the rect after
			// layout and dragging.
			return rect;
		}

		public static void Label(Rect position, Texture image) { Record(new GUIContent(image)); }

		public static void DrawTexture(Rect position, Texture image) { Record(new GUIContent(image)); }
	}

	public static class GUILayout
	{
		static GUILayoutOption Option() { return new GUILayoutOption(); }

		/// <summary>
		/// The width or height passed in is dropped, and the option carries nothing, so no layout
		/// limit takes effect, unlike the engine's options.
		/// </summary>
		public static GUILayoutOption MaxWidth(float w) { return Option(); }
		public static GUILayoutOption MaxHeight(float h) { return Option(); }
		public static GUILayoutOption MinWidth(float w) { return Option(); }
		public static GUILayoutOption MinHeight(float h) { return Option(); }

		public static Rect Window(int id, Rect rect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Window(id, rect, func, text);
		}

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new GUIContent(text)); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(new GUIContent(text)); }
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(new GUIContent(image)); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Button(content); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(content); }

		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record(new GUIContent(text)); }
		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUI.Record(new GUIContent(image)); }
		public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUI.Record(content); }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record(new GUIContent(text)); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record(new GUIContent(text)); }

		/// <summary>
		/// The scroll position comes back unchanged, and the layout groups below do nothing, while
		/// the engine returns the position the player scrolled to and arranges the controls.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
	}
}
