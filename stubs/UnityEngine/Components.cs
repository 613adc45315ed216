// Stand-in for the Unity 4 engine's built-in components (not the engine): sound sources, the
// rigidbody step (velocity only: no gravity, no collisions), colliders, meshes and renderers.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool mute;
		internal bool playing;
		internal bool paused;
		internal List<KeyValuePair<AudioClip, float>> oneShots = new List<KeyValuePair<AudioClip, float>>();

		// On a paused source, Play goes on from where it stopped.
		public void Play()
		{
			playing = clip != null;
			paused = false;
		}

		public void Pause() { paused = playing; }

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void PlayOneShot(AudioClip shot)
		{
			if (shot != null)
				oneShots.Add(new KeyValuePair<AudioClip, float>(shot, Time.realtimeSinceStartup + shot.length));
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		Vector3 force;

		public void AddForce(Vector3 f) { force += f; }

		internal static void Step()
		{
			foreach (Rigidbody body in Engine.LiveComponents<Rigidbody>())
			{
				body.velocity += body.force / body.mass * Time.deltaTime;
				body.force = Vector3.zero;
				body.transform.position += body.velocity * Time.deltaTime;
			}
		}
	}

	public class Collider : Component
	{
		public PhysicMaterial material;
	}

	public class BoxCollider : Collider { }

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		// A new mesh collider takes the mesh of the object's mesh filter.
		internal override void Added()
		{
			MeshFilter filter = GetComponent<MeshFilter>();
			if (filter != null)
				sharedMesh = filter.sharedMesh;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		Material shared;
		public Material material { get { return shared ?? (shared = new Material()); } set { shared = value; } }
	}

	public class SkinnedMeshRenderer : Renderer { }
}
