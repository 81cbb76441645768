// Stand-in for the Unity engine: the physics, rendering, audio and animation components the game
// uses, in their plainest working form (no renderer, no sound device).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force / mass;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		// Axis-aligned box in world space, from centre, size and scale.
		internal void GetBounds(out Vector3 min, out Vector3 max)
		{
			// Ignores rotation, which Unity's collider bounds do not: a rotated box keeps its
			// unrotated extent here.
			Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
			Vector3 half = new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), System.Math.Abs(size.z * s.z)) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Material
	{
		private readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 offset) { _offsets[name] = offset; }
	}

	public class MeshRenderer : Renderer
	{
		private Material _material;

		public Material material { get { return _material ?? (_material = new Material()); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		public bool receiveShadows = true;
		public bool useLightProbes = true;
		public bool useWorldSpace = true;
		public float startWidth, endWidth;
		public Vector3[] positions = new Vector3[0];

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= positions.Length)
				Debug.LogError("LineRenderer.SetPosition: index " + index + " out of bounds");
			else
				positions[index] = position;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		/// <summary>
		/// Stored only: nothing in this stub plays the clip when the object wakes, unlike Unity,
		/// which starts it on awake when this is true.
		/// </summary>
		public bool playOnAwake = true;
		private float _fStart = -1f;

		// Playing lasts as long as the clip.
		public bool isPlaying { get { return clip != null && _fStart >= 0f && Time.time - _fStart < clip.length; } }

		public void Play() { _fStart = Time.time; }
		public void Stop() { _fStart = -1f; }
	}

	public class AnimationClip : Object
	{
		public float length { get; private set; }

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		private float _fStart = -1f;

		public bool isPlaying { get { return clip != null && _fStart >= 0f && Time.time - _fStart < clip.length; } }

		public void Play() { _fStart = Time.time; }
		public void Stop() { _fStart = -1f; }
	}

	public class Animator : Behaviour
	{
		public string lastTrigger { get; private set; }

		/// <summary>
		/// Only records the name; there is no state machine, unlike Unity's Animator, which acts on
		/// the trigger.
		/// </summary>
		public void SetTrigger(string name) { lastTrigger = name; }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}
