// Stand-in for UnityEngine's built-in components and assets: Camera (plain projection math), colliders
// (2D ones send OnTriggerEnter2D), renderers, meshes, materials, textures, Animation and AudioSource (they
// record what they were told), plus Physics (no hits), GL, Handheld, GUIUtility, RenderSettings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static List<Camera> s_lCameras = new List<Camera>();
		public Camera() { s_lCameras.Add(this); }
		internal static void Reset() { s_lCameras.Clear(); }
		// The enabled cameras of the scene; main: the first one tagged "MainCamera".
		public static Camera[] allCameras
		{
			get
			{
				s_lCameras.RemoveAll(c => c.m_bDestroyed);
				return s_lCameras.FindAll(c => c.m_bEnabled && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset).ToArray();
			}
		}
		public static Camera main { get { foreach (Camera c in allCameras) if (c.gameObject.m_strTag == "MainCamera") return c; return null; } }

		/// <summary>
		/// Cameras start orthographic here, whereas a camera added in Unity starts with a
		/// perspective projection.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 1f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		// Plain projection: the camera looks along +z of its transform.
		float HalfHeight(float z) { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * Math.Max(z, 1e-5f); }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = Vector3.Scale(transform.InverseTransformPoint(p), transform.lossyScale);
			float hh = HalfHeight(v.z), hw = hh * aspect;
			return new Vector3(0.5f + v.x / (2f * hw), 0.5f + v.y / (2f * hh), v.z);
		}
		Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hh = HalfHeight(v.z), hw = hh * aspect;
			Vector3 s = transform.lossyScale;
			return transform.TransformPoint(new Vector3((v.x - 0.5f) * 2f * hw / s.x, (v.y - 0.5f) * 2f * hh / s.y, v.z / s.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 v = new Vector3(p.x / pixelWidth, p.y / pixelHeight, nearClipPlane);
			Vector3 a = ViewportToWorldPoint(v);
			v.z += 1f;
			return new Ray(a, ViewportToWorldPoint(v) - a);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// This stub's Raycast always returns false with a default hit, whereas Unity's
		/// Collider.Raycast tests the ray against this collider.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}
	public class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }
	// 2D colliders: two active ones that start to overlap, one of them a trigger, get OnTriggerEnter2D once
	// (Step, in the engine's frame). The overlap is from the world position and the scaled size, unrotated.
	public class Collider2D : Behaviour
	{
		static List<Collider2D> s_lColliders = new List<Collider2D>();
		static HashSet<long> s_setTouching = new HashSet<long>();
		public Collider2D() { s_lColliders.Add(this); }
		internal static void Reset() { s_lColliders.Clear(); s_setTouching.Clear(); }
		public bool isTrigger { get; set; }
		// half extents of a box, radius of a circle, in world units
		internal virtual Vector2 Half { get { return Vector2.zero; } }
		internal virtual float Radius { get { return 0f; } }

		bool Overlaps(Collider2D o)
		{
			Vector3 d = transform.position - o.transform.position;
			Vector2 h = Half + o.Half;
			float x = Math.Max(Math.Abs(d.x) - h.x, 0f), y = Math.Max(Math.Abs(d.y) - h.y, 0f), r = Radius + o.Radius;
			return x * x + y * y <= r * r;
		}

		internal static void Step()
		{
			s_lColliders.RemoveAll(c => c.m_bDestroyed);
			List<Collider2D> l = s_lColliders.FindAll(c => c.m_bEnabled && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset);
			HashSet<long> now = new HashSet<long>();
			List<Collider2D> enter = new List<Collider2D>();
			for (int i = 0; i < l.Count; i++)
				for (int j = i + 1; j < l.Count; j++)
				{
					Collider2D a = l[i], b = l[j];
					if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
					long key = ((long)Math.Min(a.m_iInstanceID, b.m_iInstanceID) << 32) | (uint)Math.Max(a.m_iInstanceID, b.m_iInstanceID);
					now.Add(key);
					if (!s_setTouching.Contains(key)) { enter.Add(a); enter.Add(b); }
				}
			// Unlike Unity, no Rigidbody2D is needed on either object for the trigger to fire, and
			// this stub sends no OnTriggerStay2D, OnTriggerExit2D or collision messages.
			s_setTouching = now;
			for (int i = 0; i < enter.Count; i += 2)
			{
				enter[i].gameObject.Deliver("OnTriggerEnter2D", enter[i + 1]);
				enter[i + 1].gameObject.Deliver("OnTriggerEnter2D", enter[i]);
			}
		}
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);
		internal override Vector2 Half { get { Vector3 s = transform.lossyScale; return new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) * 0.5f; } }
	}

	public static class Physics
	{
		/// <summary>
		/// Both overloads always return false with a default hit, whereas Unity's Physics.Raycast
		/// casts against the scene's colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
	}

	public class Renderer : Component
	{
		Material m_pMaterial;
		public bool enabled { get; set; } = true;
		public Material material { get { return m_pMaterial ?? (m_pMaterial = new Material((Shader)null)); } set { m_pMaterial = value; } }
		/// <summary>
		/// This stub holds only one material: the getter returns a one-element array and the setter
		/// keeps the first element, whereas Unity keeps one material per submesh.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { m_pMaterial = value != null && value.Length > 0 ? value[0] : null; } }
	}
	public class MeshRenderer : Renderer { }
	public class MeshFilter : Component
	{
		Mesh m_pMesh;
		public Mesh mesh { get { return m_pMesh ?? (m_pMesh = new Mesh()); } set { m_pMesh = value; } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		/// <summary>
		/// This stub's RecalculateNormals does nothing, whereas Unity computes the vertex normals
		/// from the triangles.
		/// </summary>
		public void RecalculateNormals() { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, whereas Unity's Shader.Find returns null when no
		/// shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, object> m_dicProps = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; m_strName = shader != null ? shader.name : ""; }
		Material() { }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public void SetColor(string name, Color value) { m_dicProps[name] = value; }
		/// <summary>
		/// This stub's SetPass activates nothing and always returns true, whereas Unity sets the
		/// material's pass up for rendering.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	public class Texture : Object
	{
		internal int m_iWidth = 1, m_iHeight = 1;
		public int width { get { return m_iWidth; } }
		public int height { get { return m_iHeight; } }
	}
	public class Texture2D : Texture
	{
		Color[] m_aPixels;
		Texture2D() : this(1, 1) { }
		public Texture2D(int width, int height) { m_iWidth = Math.Max(1, width); m_iHeight = Math.Max(1, height); m_aPixels = new Color[m_iWidth * m_iHeight]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_iWidth && y < m_iHeight) m_aPixels[y * m_iWidth + x] = color; }
		/// <summary>
		/// This stub's Apply does nothing, whereas Unity uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
		public bool Resize(int width, int height) { m_iWidth = width; m_iHeight = height; m_aPixels = new Color[width * height]; return true; }
		// Reads the size of a PNG or JPEG; the pixels stay blank.
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ImageSize(data, out w, out h)) return false;
			Resize(w, h);
			return true;
		}
		internal static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null) return false;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return w > 0 && h > 0;
			}
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
				for (int i = 2; i + 9 < d.Length;)
				{
					if (d[i] != 0xFF) return false;
					int m = d[i + 1], len = (d[i + 2] << 8) | d[i + 3];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return w > 0 && h > 0;
					}
					i += 2 + len;
				}
			return false;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	// Records what it was told; isPlaying stays true until the clip's length (1 s for a placeholder) has
	// passed, or forever with loop.
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		internal float m_fStart = -1f;
		bool m_bPaused;
		public bool isPlaying
		{
			get
			{
				if (m_fStart < 0f || m_bPaused || m_bDestroyed) return false;
				if (loop) return true;
				return Time.time - m_fStart < (clip != null ? clip.length : 0f);
			}
		}
		public void Play() { m_fStart = Time.time; m_bPaused = false; }
		public void Stop() { m_fStart = -1f; m_bPaused = false; }
		public void Pause() { if (isPlaying) m_bPaused = true; }
		public void UnPause() { m_bPaused = false; }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 1f; } }
	}

	// Records what was played: IsPlaying(name) is true until the clip's length (1 s by default) has passed,
	// or while it loops.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_dicStates = new Dictionary<string, AnimationState>();
		string m_strPlaying;
		float m_fStart;
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name] { get { AnimationState s; return m_dicStates.TryGetValue(name, out s) ? s : null; } }
		public void AddClip(AnimationClip clip, string newName)
		{
			m_dicStates[newName] = new AnimationState { clip = clip, name = newName, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default };
		}
		public void RemoveClip(string clipName) { m_dicStates.Remove(clipName); if (m_strPlaying == clipName) m_strPlaying = null; }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			if (animation == null || (!m_dicStates.ContainsKey(animation) && (clip == null || clip.name != animation))) return false;
			m_strPlaying = animation;
			m_fStart = Time.time;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { m_strPlaying = null; }
		public bool IsPlaying(string name) { return name != null && name == m_strPlaying && isPlaying; }
		public bool isPlaying
		{
			get
			{
				if (m_strPlaying == null || m_bDestroyed) return false;
				AnimationState s = this[m_strPlaying];
				WrapMode w = s != null && s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
				return Time.time - m_fStart < (s != null ? s.length : clip != null ? clip.length : 1f);
			}
		}
	}

	public static class GL
	{
		public const int LINES = 1;
		/// <summary>
		/// This stub's GL calls draw nothing, whereas Unity renders the immediate-mode geometry
		/// between Begin and End.
		/// </summary>
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
		public static void Color(Color c) { }
	}

	public static class Handheld
	{
		// Stand-in: how many times the device was told to vibrate.
		public static int vibrateCount { get; private set; }
		public static void Vibrate() { vibrateCount++; Debug.Log("Handheld.Vibrate()"); }
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
	}
}
