// Stand-in for UnityEngine's built-in components and assets (renderers, materials, text, colliders, rigidbody,
// camera, audio, legacy animation, animator, particles, meshes). Each keeps what the game sets; nothing is drawn
// or heard. Colliders answer ray and overlap tests on their boxes; renderers know whether the camera sees them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material source)
		{
			color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
			colors = new Dictionary<string, Color>(source.colors);
		}
		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; else colors[propertyName] = value; }
		public Color GetColor(string propertyName) => propertyName == "_Color" ? color : colors.TryGetValue(propertyName, out Color c) ? c : Color.black;
	}

	public class Renderer : Component
	{
		bool enabledFlag = true;
		Material shared = new Material(), instance;
		internal bool visible;
		public int lightmapIndex = -1;
		public bool enabled { get => enabledFlag; set => enabledFlag = value; }
		public Material sharedMaterial { get => shared; set { shared = value; instance = null; } }
		public Material material { get => instance ?? (instance = new Material(shared)); set { shared = value; instance = null; } }
		public bool isVisible => visible;

		internal override void CopyFieldsFrom(Component source, Dictionary<object, object> map)
		{
			var s = (Renderer)source;
			enabledFlag = s.enabledFlag; shared = s.instance ?? s.shared;
		}
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time; }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; }
	public class MeshFilter : Component
	{
		Mesh meshRef = new Mesh();
		public Mesh mesh { get => meshRef; set => meshRef = value; }
	}

	public class Collider : Component
	{
		bool enabledFlag = true;
		public bool isTrigger;
		public bool enabled { get => enabledFlag; set => enabledFlag = value; }
		internal bool Live => enabledFlag && !destroyed && gameObject.InScene && gameObject.activeInHierarchy;

		// The collider's box in world units (center and half extents, rotation left aside)
		internal virtual void Box(out Vector3 center, out Vector3 half) { center = transform.position; half = Vector3.zero; }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (!Live) return false;
			Box(out Vector3 c, out Vector3 h);
			float tMin = 0, tMax = distance;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				tMin = Math.Max(tMin, t1); tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			hitInfo = new RaycastHit { point = ray.GetPoint(tMin), distance = tMin, collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override void Box(out Vector3 c, out Vector3 half)
		{
			Vector3 s = transform.lossyScale;
			c = transform.TransformPoint(center);
			half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// This stub tests a sphere as the cube around it, so hits near the cube's corners count
		/// here, while Unity, which tests the sphere itself, would miss them.
		/// </summary>
		internal override void Box(out Vector3 c, out Vector3 half)
		{
			Vector3 s = transform.lossyScale;
			c = transform.TransformPoint(center);
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			half = new Vector3(r, r, r);
		}
	}

	public enum ForceMode { Force, Impulse }

	// Keeps what is set; moves its object by its velocity (with gravity) each fixed step
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic;
		public float mass = 1, maxAngularVelocity = 7;
		public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime / mass;
		public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);
		public void AddTorque(Vector3 torque, ForceMode mode) =>
			angularVelocity += mode == ForceMode.Impulse ? torque / mass : torque * Time.deltaTime / mass;
		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += new Vector3(0, -9.81f * dt, 0);
			transform.position += velocity * dt;
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			transform.rotation = Quaternion.Euler(angularVelocity * (dt * Mathf.Rad2Deg)) * transform.rotation;
		}
	}

	// A plain orthographic projection: the screen spans orthographicSize*2 world units vertically
	public class Camera : Behaviour
	{
		public Color backgroundColor = Color.black;
		public float orthographicSize = 5, farClipPlane = 1000;
		public static Camera main
		{
			get
			{
				GameObject go = Host.objects.Find(g => g.InScene && g.activeInHierarchy && g.tag == "MainCamera" && g.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		float Aspect => (float)Screen.width / Screen.height;
		public Ray ScreenPointToRay(Vector3 p)
		{
			float u = (p.x / Screen.width - 0.5f) * 2 * orthographicSize * Aspect, v = (p.y / Screen.height - 0.5f) * 2 * orthographicSize;
			return new Ray(transform.position + transform.right * u + transform.up * v, transform.forward);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 d = w - transform.position;
			float u = Vector3.Dot(d, transform.right), v = Vector3.Dot(d, transform.up);
			return new Vector3((u / (2 * orthographicSize * Aspect) + 0.5f) * Screen.width, (v / (2 * orthographicSize) + 0.5f) * Screen.height, Vector3.Dot(d, transform.forward));
		}
	}

	// Nothing is heard: an audio source keeps its settings, whether it plays and the last clip played once (for the host)
	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastOneShot;
		public float volume = 1, pitch = 1;
		public bool mute, loop;
		bool playing;
		public bool isPlaying => playing;
		public void Play() => playing = clip != null;
		public void Pause() => playing = false;
		public void Stop() => playing = false;
		public void PlayOneShot(AudioClip c) => lastOneShot = c;
	}

	// Legacy animation: states are one-second clips made on first use; a playing state's time advances each frame
	public class AnimationState
	{
		public float speed = 1, normalizedTime;
		internal bool playing;
	}
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
		public bool IsPlaying(string name) => this[name].playing;
		/// <summary>
		/// This stub switches states at once and ignores fadeLength, while Unity blends the two
		/// states over that time.
		/// </summary>
		public void CrossFade(string name, float fadeLength)
		{
			foreach (var s in states.Values) s.playing = false;
			AnimationState state = this[name];
			if (!state.playing) state.normalizedTime = 0;
			state.playing = true;
		}
		public void Rewind(string name) => this[name].normalizedTime = 0;
		internal void Step(float dt) { foreach (var s in states.Values) if (s.playing) s.normalizedTime += dt * s.speed; }
		internal override void CopyFieldsFrom(Component source, Dictionary<object, object> map)
		{
			base.CopyFieldsFrom(source, map);
			states = new Dictionary<string, AnimationState>();
			foreach (var p in ((Animation)source).states) states[p.Key] = new AnimationState { speed = p.Value.speed };
		}
	}

	// Animator: keeps its parameters
	public class Animator : Behaviour
	{
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		public float speed = 1;
		public int layerCount = 1;
		public static int StringToHash(string name) => name.GetHashCode();
		public void SetBool(int id, bool value) => bools[id] = value;
		/// <summary>
		/// This stub ignores the weight, while Unity stores it and blends the layer by it.
		/// </summary>
		public void SetLayerWeight(int layer, float weight) { }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public bool enableEmission = true, loop = true;
		public int particleCount;
		/// <summary>
		/// Emitted particles never die in this stub, while in Unity they leave the count when their
		/// lifetime ends.
		/// </summary>
		public void Emit(int count) => particleCount += count;
		public void Clear() => particleCount = 0;
	}
}
