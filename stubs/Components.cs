// Stand-in for the Unity engine: the components, assets and settings that the scripts use. Art is
// blank: a Sprite, Mesh, Texture, Material or AudioClip is an empty named object, and the
// renderers, camera, light, particles and animator only hold the values the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Mesh : Object { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own = new Material();

		/// <summary>Each renderer has a material of its own, copied with it.</summary>
		public Material material => own;

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			Material m = ((Renderer)src).own;
			own = new Material { name = m.name, color = m.color, mainTexture = m.mainTexture };
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>Colliders meet as spheres around their object's world position, scaled with it.</summary>
	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual float reach => 0f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override float reach => 0.5f * Vector3.Scale(size, transform.lossyScale).largest;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float reach => radius * transform.lossyScale.largest;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool loop = true;
		public float startRotation;
		public float startSpeed = 5f;
		public Color startColor = new Color(1f, 1f, 1f, 1f);

		public void Play() { }

		public void Stop() { }
	}

	public class Light : Behaviour { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class Animator : Behaviour
	{
		public void SetInteger(string name, int value) { }

		public void SetBool(string name, bool value) { }
	}

	/// <summary>Plays nothing aloud: what is started is noted in Player.played for the start to show.</summary>
	public class AudioSource : Behaviour
	{
		float level = 1f;

		public AudioClip clip;
		public float pitch = 1f;

		public bool isPlaying { get; private set; }

		/// <summary>Kept within 0 and 1, as Unity does.</summary>
		public float volume { get => level; set => level = value < 0f ? 0f : value > 1f ? 1f : value; }

		public void Play()
		{
			isPlaying = true;
			Player.played.Add(clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip shot)
		{
			Player.played.Add(shot.name);
		}
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

	/// <summary>Keys by name ("z", "x", "v", "up", "down", "left", "right"), as the start feeds them each frame.</summary>
	public static class Input
	{
		static readonly string[] arrows = { "up", "down", "left", "right" };
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> before = new HashSet<string>();

		internal static void Feed(IEnumerable<string> keys)
		{
			before = held;
			held = new HashSet<string>(keys);
		}

		public static bool GetKey(string name) => held.Contains(name);

		public static bool GetKey(KeyCode key) => held.Contains(arrows[(int)key]);

		public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
	}

	public static class Application
	{
		public static int targetFrameRate;
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}
}
