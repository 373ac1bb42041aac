// Stand-in for UnityEngine.SceneManagement.SceneManager and AsyncOperation. A scene is the set of root
// objects that its builder (stand-in-only SceneManager.RegisterScene) makes; loading one destroys the
// objects of the previous scene except DontDestroyOnLoad ones, then wakes the new ones as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string m_strScene;
		internal float m_fProgress;
		internal bool m_bDone;
		public AsyncOperation() { m_bDone = true; m_fProgress = 1f; }
		internal AsyncOperation(string scene) { m_strScene = scene; }
		public bool isDone { get { return m_bDone; } }
		public float progress { get { return m_fProgress; } }
		// While false, a scene load stops at progress 0.9 and the scene is not activated.
		public bool allowSceneActivation { get; set; } = true;
		internal void Finish() { m_fProgress = 1f; m_bDone = true; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal const int DontDestroyScene = -1;
		internal static int ActiveScene = 1;
		static int s_iNext = 1;
		static string s_strPending;
		static Dictionary<string, Action> s_dicBuilders = new Dictionary<string, Action>();
		static List<AsyncOperation> s_lAsync = new List<AsyncOperation>();

		// Stand-in: how to build the root objects of a scene.
		public static void RegisterScene(string name, Action build) { s_dicBuilders[name] = build; }

		// Loads at the end of the current frame.
		public static void LoadScene(string sceneName) { s_strPending = sceneName; }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation(sceneName);
			s_lAsync.Add(op);
			return op;
		}

		// Per frame: async loads advance to 0.9 over two frames, then activate when allowed.
		internal static void Step()
		{
			foreach (AsyncOperation op in s_lAsync.ToArray())
			{
				if (op.m_fProgress < 0.9f) { op.m_fProgress = Math.Min(0.9f, op.m_fProgress + 0.45f); continue; }
				if (!op.allowSceneActivation) continue;
				s_lAsync.Remove(op);
				Load(op.m_strScene);
				op.Finish();
			}
		}
		internal static void LoadPending()
		{
			string s = s_strPending;
			s_strPending = null;
			if (s != null) Load(s);
		}

		static void Load(string name)
		{
			Action build;
			if (!s_dicBuilders.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in Engine.AllObjects())
				if (go.transform.m_pParent == null && go.m_iScene != DontDestroyScene && !go.m_bDestroyed) go.DestroyNow();
			ActiveScene = ++s_iNext;
			Engine.s_iSuspend++;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { Engine.s_iSuspend--; }
			foreach (GameObject go in Engine.AllObjects())
				if (go.transform.m_pParent == null && go.IsLive) GameObject.Activate(go);
			Debug.Log("Scene loaded: " + name);
		}

		internal static void Reset()
		{
			s_dicBuilders.Clear();
			s_lAsync.Clear();
			s_strPending = null;
			ActiveScene = ++s_iNext;
		}
	}
}
