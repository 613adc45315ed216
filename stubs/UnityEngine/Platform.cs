// Stand-in for the Unity 4 engine's platform services (not the engine): application and levels, time,
// screen, input as the player sets it, the log, PlayerPrefs kept in one JSON file, and WWW over HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static bool isLoadingLevel { get; internal set; }
		internal static bool quitting;

		/// <summary>
		/// Always reports a local network, whatever the real connection, unlike the engine.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }

		/// <summary>
		/// Nothing is opened here; the address is only printed.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("open URL " + url); }

		// PlayerPrefs are written when the player quits, as the engine does.
		public static void Quit()
		{
			if (!quitting)
				PlayerPrefs.Save();
			quitting = true;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }

		static Screen()
		{
			// Fixed at 1280x720 at start instead of the real display size.
			width = 1280;
			height = 720;
		}
	}

	/// <summary>
	/// Only these two keys exist here, far fewer than in the engine's KeyCode.
	/// </summary>
	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static List<Touch> nextTouches = new List<Touch>();
		internal static HashSet<KeyCode> nextKeysUp = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool mouseHeld;
		static bool mouseWasHeld;
		static Touch[] frameTouches = new Touch[0];
		static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
		public static int touchCount { get { return frameTouches.Length; } }

		public static Touch GetTouch(int index) { return frameTouches[index]; }

		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		/// <summary>
		/// Only button 0 is ever reported; buttons 1 and 2 always give false here, unlike the
		/// engine.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWasHeld; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void BeginFrame()
		{
			frameTouches = nextTouches.ToArray();
			nextTouches.Clear();
			keysUp = new HashSet<KeyCode>(nextKeysUp);
			nextKeysUp.Clear();
		}

		internal static void EndFrame()
		{
			mouseWasHeld = mouseHeld;
			frameTouches = new Touch[0];
			keysUp.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Warnings and errors print just as Log does, without the level the engine attaches.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
	}

	// Kept in one JSON file, read at first use; its path is the PLAYERPREFS_FILE setting.
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		internal static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json"; }
		}

		static Store Data
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return store;
			}
		}

		public static bool HasKey(string key)
		{
			return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Data.ints.Remove(key);
			Data.floats.Remove(key);
			Data.strings.Remove(key);
		}

		public static void SetInt(string key, int value) { DeleteKey(key); Data.ints[key] = value; }
		public static void SetFloat(string key, float value) { DeleteKey(key); Data.floats[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); Data.strings[key] = value; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return Data.ints.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			float v;
			return Data.floats.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Data.strings.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
	}

	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// A real HTTP request: the form is posted.
	public sealed class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		Task request;

		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			request = Send(form);
		}

		async Task Send(WWWForm form)
		{
			try
			{
				HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		// The frame that waits on a request lasts until the answer has come.
		internal bool Finish()
		{
			request.Wait();
			return true;
		}
	}
}
