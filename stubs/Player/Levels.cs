// The player's levels: each made of just the objects the game's code looks up or whose behaviours the game runs
// (the engine's scene files are not written).
using UnityEngine;

namespace Player
{
	static class Levels
	{
		internal static bool Exists(string name)
		{
			return name == "Splash" || name == "MainMenu" || name == "Game" || IsTrack(name);
		}

		static bool IsTrack(string name)
		{
			for (int i = 0; i < TrackManager.tracks.Length / TrackManager.elements; i++)
				if (TrackManager.tracks[i, 0] == name)
					return true;
			return false;
		}

		internal static void Build(string name)
		{
			if (name == "Splash")
			{
				new GameObject("Splash").AddComponent<Splash>();
			}
			else if (name == "MainMenu")
			{
				GameObject character = new GameObject("Character");
				character.tag = "Character";
				character.AddComponent<RotateObject>();
				GameObject mesh = new GameObject("CharacterMesh");
				mesh.transform.parent = character.transform;
				mesh.AddComponent<SkinnedMeshRenderer>();
				new GameObject("ScaleManager").AddComponent<ScaleManager>();
				new GameObject("MainMenu").AddComponent<MainMenu>();
			}
			else
			{
				GameObject luge = new GameObject("Luge");
				luge.AddComponent<Rigidbody>();
				luge.AddComponent<LugeControl>();
				GameObject body = Solid("Body");
				body.transform.parent = luge.transform;
				body.AddComponent<Ragdoll>();
				if (name == "Game")
				{
					GameObject track = new GameObject("TrackGenerator");
					track.AddComponent<TrackGenerator>().skeleton = luge;
				}
				else
				{
					Solid("track");
					Solid("EndOfTrack").transform.position = new Vector3(0, -100, 1000);
				}
				Solid("Terrain").transform.position = new Vector3(0, -500, 0);
			}
		}

		static GameObject Solid(string name)
		{
			GameObject g = new GameObject(name);
			g.AddComponent<BoxCollider>();
			return g;
		}
	}
}
