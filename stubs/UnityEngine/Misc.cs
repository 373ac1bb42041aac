// Stand-in for UnityEngine's Input (no touches; keys set by the stand-in-only Input.PressKey), Screen,
// LayerMask, Social (never signed in), HideInInspector and KeyCode; plus the AOT namespace.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319 }

	public static class Input
	{
		static HashSet<KeyCode> s_setNext = new HashSet<KeyCode>(), s_setDown = new HashSet<KeyCode>();
		// Stand-in: the key reads as pressed (GetKeyDown/GetKey/GetKeyUp) during the next frame.
		public static void PressKey(KeyCode key) { s_setNext.Add(key); }
		internal static void BeginFrame() { s_setDown = s_setNext; s_setNext = new HashSet<KeyCode>(); }
		internal static void EndFrame() { s_setDown.Clear(); }
		internal static void Reset() { s_setNext.Clear(); s_setDown.Clear(); mousePosition = Vector3.zero; }

		public static bool GetKeyDown(KeyCode key) { return s_setDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_setDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_setDown.Contains(key); }
		/// <summary>
		/// The mouse buttons always read as not pressed here, whatever mousePosition holds, unlike
		/// Unity, which reports the real button state.
		/// </summary>
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		// Stand-in: settable.
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get { return 0; } }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class Screen
	{
		/// <summary>
		/// These are fixed defaults that can be set, unlike Unity, where width, height and dpi are
		/// read-only and come from the actual display.
		/// </summary>
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
		public static float dpi { get; set; } = 320f;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; } = -2;
	}

	public struct LayerMask
	{
		static readonly string[] s_aBuiltIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
		static Dictionary<string, int> s_dicCustom = new Dictionary<string, int>();
		int m_iMask;
		public int value { get { return m_iMask; } set { m_iMask = value; } }
		public static implicit operator int(LayerMask m) { return m.m_iMask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { m_iMask = i }; }
		// Unity's built-in layers keep their numbers; any other name gets the next free layer from 8 on.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = Array.IndexOf(s_aBuiltIn, layerName);
			if (i >= 0) return i;
			// Unlike Unity, which returns -1 for a name that is not set up as a layer in the
			// project, an unknown name is given a layer here; -1 comes back only once 24 custom
			// names, layers 8 to 31, are taken.
			int l;
			if (!s_dicCustom.TryGetValue(layerName, out l))
			{
				if (s_dicCustom.Count >= 24) return -1;
				s_dicCustom[layerName] = l = 8 + s_dicCustom.Count;
			}
			return l;
		}
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
		internal static void Reset() { s_dicCustom.Clear(); }
	}

	public static class Social
	{
		static readonly LocalUser s_user = new LocalUser();
		public static ILocalUser localUser { get { return s_user; } }
		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { Debug.Log("Social.localUser.Authenticate: not signed in"); callback?.Invoke(false); }
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(System.Action<bool> callback);
	}
}

namespace UnityEngine.Audio
{
	// Stand-in for UnityEngine.Audio: src names the namespace only.
	public static class AudioNamespace { }
}

namespace AOT
{
	// Stand-in for Unity's AOT namespace (src has `using AOT;` only).
	[System.AttributeUsage(System.AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute : System.Attribute { public MonoPInvokeCallbackAttribute(System.Type type) { } }
}
