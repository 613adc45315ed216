// Replacement for the Soomla LevelUp library (outside code): worlds and levels in a tree, scores with
// records, gates, completion and fastest times, kept in PlayerPrefs; it raises its events at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using Soomla.Store;
using UnityEngine;

namespace Soomla.Levelup
{
	static class Storage
	{
		internal static string Key(string kind, string id, string field) { return "soomla.levelup." + kind + "." + id + "." + field; }

		internal static double GetDouble(string key)
		{
			return PlayerPrefs.HasKey(key) ? double.Parse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture) : 0;
		}

		internal static void SetDouble(string key, double value)
		{
			PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
		}

		internal static void SetFlag(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public class Score
	{
		public string ID;
		double tempScore;

		public Score(string id) { ID = id; }

		public double Record { get { return Storage.GetDouble(Storage.Key("scores", ID, "record")); } }
		public double Latest { get { return Storage.GetDouble(Storage.Key("scores", ID, "latest")); } }

		public void SetTempScore(double score) { tempScore = score; }

		// Saving keeps the latest score and the higher of it and the record; the play's score starts again at 0.
		public void Reset(bool save)
		{
			if (save)
			{
				Storage.SetDouble(Storage.Key("scores", ID, "latest"), tempScore);
				if (tempScore > Record)
					Storage.SetDouble(Storage.Key("scores", ID, "record"), tempScore);
			}
			tempScore = 0;
		}
	}

	public abstract class Gate
	{
		public string ID;

		protected Gate(string id) { ID = id; }

		public bool IsOpen() { return PlayerPrefs.GetInt(Storage.Key("gates", ID, "open")) == 1; }

		public abstract bool CanOpen();

		public void ForceOpen(bool open) { Storage.SetFlag(Storage.Key("gates", ID, "open"), open); }

		public bool TryOpen()
		{
			if (!IsOpen() && CanOpen())
				ForceOpen(true);
			return IsOpen();
		}
	}

	public abstract class GatesList : Gate
	{
		protected List<Gate> gates = new List<Gate>();

		protected GatesList(string id) : base(id) { }

		public void Add(Gate gate) { gates.Add(gate); }
	}

	public class GatesListOR : GatesList
	{
		public GatesListOR(string id) : base(id) { }

		public override bool CanOpen()
		{
			foreach (Gate gate in gates)
				if (gate.IsOpen() || gate.CanOpen())
					return true;
			return false;
		}
	}

	public class WorldCompletionGate : Gate
	{
		string associatedWorldId;

		public WorldCompletionGate(string id, string associatedWorldId) : base(id) { this.associatedWorldId = associatedWorldId; }

		public override bool CanOpen()
		{
			World world = SoomlaLevelUp.GetWorld(associatedWorldId);
			return world != null && world.IsCompleted();
		}
	}

	public class PurchasableGate : Gate
	{
		string associatedItemId;

		public PurchasableGate(string id, string associatedItemId) : base(id) { this.associatedItemId = associatedItemId; }

		public override bool CanOpen() { return StoreInventory.GetItemBalance(associatedItemId) > 0; }
	}

	public class World
	{
		public string ID;
		public Gate Gate;
		public Dictionary<string, World> InnerWorldsMap = new Dictionary<string, World>();
		public Dictionary<string, Score> Scores = new Dictionary<string, Score>();
		List<World> innerWorlds = new List<World>();

		public World(string id) { ID = id; }

		public void AddInnerWorld(World world)
		{
			innerWorlds.Add(world);
			InnerWorldsMap[world.ID] = world;
		}

		public World GetInnerWorldAt(int index) { return innerWorlds[index]; }

		internal IEnumerable<World> Inner { get { return innerWorlds; } }

		public void AddScore(Score score) { Scores[score.ID] = score; }

		public Score GetSingleScore()
		{
			foreach (Score score in Scores.Values)
				return score;
			return null;
		}

		public void SetSingleScoreValue(double value)
		{
			Score score = GetSingleScore();
			if (score != null)
				score.SetTempScore(value);
		}

		// A world with no gate can start; one with a gate, once the gate is open.
		public bool CanStart() { return Gate == null || Gate.IsOpen(); }

		public bool IsCompleted() { return PlayerPrefs.GetInt(Storage.Key("worlds", ID, "completed")) == 1; }

		public void SetCompleted(bool completed) { Storage.SetFlag(Storage.Key("worlds", ID, "completed"), completed); }
	}

	public class Level : World
	{
		float startTime;
		bool running;

		public Level(string id) : base(id) { }

		// A play starts when the level can start, its gate opening first if it now can.
		public bool Start()
		{
			if (Gate != null)
				Gate.TryOpen();
			if (!CanStart())
				return false;
			startTime = Time.time;
			running = true;
			LevelUpEvents.LevelStarted(this);
			return true;
		}

		// A completed play keeps its duration when it is the fastest; every score keeps its record.
		public void End(bool completed)
		{
			if (!running)
				return;
			running = false;
			long duration = (long)Math.Round((Time.time - startTime) * 1000.0);
			if (completed)
			{
				long fastest = LevelStorage.GetFastestDurationMillis(this);
				if (fastest <= 0 || duration < fastest)
					LevelStorage.SetFastestDurationMillis(this, duration);
				SetCompleted(true);
			}
			foreach (Score score in Scores.Values)
				score.Reset(true);
			LevelUpEvents.LevelEnded(this);
		}
	}

	public static class LevelStorage
	{
		public static void SetFastestDurationMillis(Level level, long duration)
		{
			Storage.SetDouble(Storage.Key("levels", level.ID, "fastest"), duration);
		}

		public static long GetFastestDurationMillis(Level level)
		{
			return (long)Storage.GetDouble(Storage.Key("levels", level.ID, "fastest"));
		}
	}

	public static class LevelUpEvents
	{
		public static event Action OnLevelUpInitialized;
		public static event Action<Level> OnLevelStarted;
		public static event Action<Level> OnLevelEnded;

		internal static void LevelUpInitialized() { if (OnLevelUpInitialized != null) OnLevelUpInitialized(); }
		internal static void LevelStarted(Level level) { if (OnLevelStarted != null) OnLevelStarted(level); }
		internal static void LevelEnded(Level level) { if (OnLevelEnded != null) OnLevelEnded(level); }
	}

	public static class SoomlaLevelUp
	{
		static Dictionary<string, World> worlds = new Dictionary<string, World>();

		public static void Initialize(World initialWorld)
		{
			worlds.Clear();
			Add(initialWorld);
			LevelUpEvents.LevelUpInitialized();
		}

		static void Add(World world)
		{
			worlds[world.ID] = world;
			foreach (World inner in world.Inner)
				Add(inner);
		}

		public static World GetWorld(string id)
		{
			World world;
			return worlds.TryGetValue(id, out world) ? world : null;
		}

		public static Level GetLevel(string id) { return GetWorld(id) as Level; }
	}
}
