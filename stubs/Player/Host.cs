// The player: a small host that plays the engine's part so the game runs from the command line.
// It starts the game at the level "Splash" and runs the commands typed on its input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static void Main()
		{
			Host.Echo = true;
			Host.Start();
			string line;
			while (!Host.Quit && (line = Console.ReadLine()) != null)
				Host.Run(line);
			if (!Host.Quit)
				Host.Run("quit");
		}
	}

	public static class Host
	{
		public static StringBuilder Log = new StringBuilder();
		public static bool Echo;
		public static bool Quit;

		// A fresh start of the program: every static value as a new process has it, then "Splash".
		public static void Start()
		{
			bool echo = Echo;
			ResetStatics();
			Echo = echo;
			Engine.output = Print;
			Engine.levelExists = Levels.Exists;
			Engine.buildLevel = Levels.Build;
			Engine.LoadLevelNow("Splash");
		}

		/// <summary>
		/// The runtime runs each class's initializer once per process. Here, each non-constant,
		/// non-readonly static field is zeroed, and every initializer is then called two more
		/// times.
		/// </summary>
		static void ResetStatics()
		{
			Type[] types = typeof(Host).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<")).ToArray();
			foreach (Type t in types)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			// Each class's initializer runs again, twice, so that one reading another class's values finds them set.
			for (int pass = 0; pass < 2; pass++)
			{
				foreach (Type t in types)
				{
					if (t.TypeInitializer == null)
						continue;
					DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
					ILGenerator il = rerun.GetILGenerator();
					il.Emit(OpCodes.Call, t.TypeInitializer);
					il.Emit(OpCodes.Ret);
					((Action)rerun.CreateDelegate(typeof(Action)))();
				}
			}
		}

		public static void Print(string line)
		{
			Log.AppendLine(line);
			if (Echo)
				Console.WriteLine(line);
		}

		// Runs the commands, one a line, and gives back what they printed.
		public static string Run(string commands)
		{
			int from = Log.Length;
			foreach (string line in commands.Split('\n'))
			{
				if (Quit)
					break;
				if (line.Trim().Length > 0)
					Execute(line.Trim());
			}
			return Log.ToString(from, Log.Length - from);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !Quit; i++)
			{
				Engine.Frame();
				if (Application.quitting)
					Quit = true;
			}
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static void Execute(string line)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Substring(words[0].Length).Trim();
			switch (words[0])
			{
				case "wait":
					Frames((int)Math.Ceiling(Number(words[1]) / Engine.FrameSeconds - 0.001));
					break;
				case "look":
					Print(Look());
					break;
				case "click":
					int index = 1;
					if (words.Length > 2 && int.TryParse(words[words.Length - 1], out index))
						rest = rest.Substring(0, rest.LastIndexOf(' ')).Trim();
					else
						index = 1;
					GUI.clickName = rest;
					GUI.clickIndex = index;
					Frames(1);
					if (GUI.clickName != null)
						Print("no button " + rest);
					GUI.clickName = null;
					Frames(1);
					break;
				case "key":
					Input.nextKeysUp.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					Frames(2);
					break;
				case "axis":
					Input.axes[rest.Substring(0, rest.LastIndexOf(' '))] = Number(words[words.Length - 1]);
					break;
				case "tilt":
					Input.acceleration = new Vector3(Number(words[1]), 0, 0);
					break;
				case "touch":
					Input.nextTouches.Add(new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = TouchPhase.Began });
					Frames(2);
					break;
				case "press":
					Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
					Input.mouseHeld = true;
					break;
				case "release":
					Input.mouseHeld = false;
					break;
				case "screen":
					Screen.width = int.Parse(words[1]);
					Screen.height = int.Parse(words[2]);
					break;
				case "pause":
				case "resume":
					Engine.SendToAll("OnApplicationPause", words[0] == "pause");
					break;
				case "velocity":
					GameObject body = GameObject.Find(words[1]);
					if (body == null || body.rigidbody == null)
						Print("no rigidbody " + words[1]);
					else
						body.rigidbody.velocity = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
					break;
				case "hit":
					GameObject a = GameObject.Find(words[1]);
					GameObject b = GameObject.Find(words[2]);
					if (a == null || b == null)
					{
						Print("no object " + (a == null ? words[1] : words[2]));
						break;
					}
					// The one-shot physics hook sends OnTriggerEnter to each live MonoBehaviour of
					// both objects, wherever they are. Unity sends it only when colliders overlap
					// and one of them is a trigger.
					Engine.physics = () =>
					{
						Engine.physics = () => { };
						Touch(a, b.collider);
						Touch(b, a.collider);
					};
					Frames(2);
					break;
				case "quit":
					Application.Quit();
					Quit = true;
					break;
				default:
					Print("unknown command " + words[0]);
					break;
			}
		}

		static void Touch(GameObject target, Collider other)
		{
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Send((MonoBehaviour)c, "OnTriggerEnter", other);
		}

		public static string Look()
		{
			StringBuilder s = new StringBuilder();
			s.AppendFormat(CultureInfo.InvariantCulture, "level {0}  screen {1}x{2}  time {3:0.00}\n", Application.loadedLevelName, Screen.width, Screen.height, Time.time);
			foreach (AudioSource source in Engine.LiveComponents<AudioSource>())
			{
				if (source.playing)
					s.AppendLine("sound " + source.clip.name + (source.loop ? " loop" : string.Empty) + (source.mute ? " muted" : string.Empty) + (source.paused ? " paused" : string.Empty));
				source.oneShots.RemoveAll(shot => shot.Value <= Time.realtimeSinceStartup);
				foreach (string clip in source.oneShots.Select(shot => shot.Key.name).Distinct())
					s.AppendLine("sound " + clip + " one-shot");
			}
			foreach (GameObject g in Engine.Live())
				if (g.transform.parent == null)
					Describe(s, g, "object ");
			foreach (GUI.Drawn w in GUI.lastFrame)
			{
				s.AppendFormat("window {0} \"{1}\" {2}\n", w.id, w.title, w.rect);
				foreach (string item in w.lines)
					s.AppendLine("  " + item.Replace("\n", "\n  "));
			}
			return s.ToString().TrimEnd('\n');
		}

		static void Describe(StringBuilder s, GameObject g, string indent)
		{
			s.Append(indent + g.name + " at " + g.transform.position + " rotation " + g.transform.eulerAngles);
			MeshFilter filter = g.GetComponent<MeshFilter>();
			Renderer renderer = g.GetComponent<Renderer>();
			if (filter != null && filter.sharedMesh != null)
				s.Append(" mesh " + filter.sharedMesh.vertexCount + " vertices");
			if (renderer != null && renderer.material.mainTexture != null)
				s.Append(" texture " + renderer.material.mainTexture.name);
			s.Append('\n');
			foreach (Transform child in g.transform.children)
				if (!child.gameObject.destroyed)
					Describe(s, child.gameObject, "  " + indent);
		}
	}
}
