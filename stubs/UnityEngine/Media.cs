// A stand-in for the Unity engine: sound, particles, cameras, renderers, materials and the navigation
// agent, as stored settings. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds media settings as plain fields, keeps play state in a few flags and times, and moves
	/// the navigation agent each tick toward its destination.
	/// </summary>
	public enum SkinQuality { Auto, Bone1, Bone2, Bone4 }

	public class Mesh : Object { public Mesh(string name) { this.name = name; } }
	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(string name) { this.name = name; } }
	public class GUISkin : Object { }

	public class Material : Object
	{
		[NonSerialized] Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
		public void SetColor(string name, Color color) { colors[name] = color; }
		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : new Color(1, 1, 1); }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		[NonSerialized] float playedAt = float.NegativeInfinity;
		public void Play() { playedAt = Time.time; }
		public bool isPlaying { get { return clip != null && (loop ? playedAt > float.NegativeInfinity : Time.time < playedAt + clip.length); } }
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;
		public void Play() { playing = true; }
		/// <summary>
		/// Stays true for good after Play, while Unity's particle system stops once a non-looping
		/// run ends.
		/// </summary>
		public bool isPlaying { get { return playing; } }
	}

	public class Camera : Behaviour
	{
		public float[] layerCullDistances = new float[32];
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
		/// <summary>
		/// Returns the shared first material, while Unity's material and materials give copies
		/// owned by the renderer.
		/// </summary>
		public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { materials = new[] { value }; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		public bool receiveShadows = true;
		public Rendering.ReflectionProbeUsage reflectionProbeUsage = Rendering.ReflectionProbeUsage.BlendProbes;
		public bool useLightProbes = true;
		public SkinQuality quality;
		public bool updateWhenOffscreen;
	}

	// The whole ground is walkable: the agent walks straight to its destination.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		[NonSerialized] Vector3 destination_;
		[NonSerialized] bool going;
		public bool isOnNavMesh { get { return enabled; } }
		public Vector3 destination { get { return destination_; } set { destination_ = value; going = true; } }
		internal override void Tick(float dt)
		{
			if (!going) return;
			Vector3 p = transform.position;
			Vector3 d = new Vector3(destination_.x - p.x, 0, destination_.z - p.z);
			float left = d.magnitude - stoppingDistance;
			if (left <= 0) return;
			transform.position = p + d.normalized * Mathf.Min(left, speed * dt);
		}
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
	public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
}
