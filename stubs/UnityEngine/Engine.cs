// Stand-in for Unity's player loop and its Time class. Engine is stand-in-only: the Player and the tests
// run frames with Engine.Frame(dt) and start over with Engine.Reset().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		static List<GameObject> s_lObjects = new List<GameObject>();
		static HashSet<GameObject> s_setObjects = new HashSet<GameObject>();
		static List<MonoBehaviour> s_lLive = new List<MonoBehaviour>();
		static List<Coroutine> s_lRoutines = new List<Coroutine>();
		class Timer { public float m_fTime, m_fRepeat; public MonoBehaviour m_pOwner; public string m_strName; public Action m_pAction; }
		static List<Timer> s_lTimers = new List<Timer>();
		static List<Object> s_lDestroy = new List<Object>();
		internal static int s_iSuspend;		// > 0 while a scene is being built: no messages

		// One frame: time, Start, FixedUpdate, 2D triggers, Update, Invokes, coroutines, scene loading, LateUpdate,
		// OnGUI, end-of-frame coroutines, deferred Destroy, pending scene load.
		public static void Frame(float dt)
		{
			Time.Advance(dt);
			Input.BeginFrame();
			RunStarts();
			// This stub calls FixedUpdate exactly once per frame, whereas Unity calls it zero or
			// more times per frame at a fixed timestep.
			RunMessage("FixedUpdate");
			Collider2D.Step();
			RunMessage("Update");
			RunTimers();
			RunRoutines(false);
			SceneManager.Step();
			RunMessage("LateUpdate");
			// This stub calls OnGUI once per frame, whereas Unity calls it once per GUI event,
			// which can be several times in a frame.
			RunMessage("OnGUI");
			RunRoutines(true);
			List<Object> l = s_lDestroy;
			s_lDestroy = new List<Object>();
			foreach (Object o in l) if (!o.m_bDestroyed) o.DestroyNow();
			SceneManager.LoadPending();
			Input.EndFrame();
		}

		// Destroys every object (DontDestroyOnLoad ones too) and clears the engine's static state.
		public static void Reset()
		{
			foreach (GameObject go in AllObjects()) if (go.transform.m_pParent == null) { try { go.DestroyNow(); } catch (Exception e) { Debug.LogException(e); } }
			s_lObjects.Clear(); s_setObjects.Clear(); s_lLive.Clear(); s_lRoutines.Clear(); s_lTimers.Clear(); s_lDestroy.Clear();
			s_iSuspend = 0;
			Time.Reset();
			SceneManager.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
			Input.Reset();
			Caching.Reset();
			LayerMask.Reset();
			Camera.Reset();
			Collider2D.Reset();
		}

		internal static void Register(GameObject go)
		{
			if (s_setObjects.Add(go)) s_lObjects.Add(go);
			foreach (Transform t in go.transform.m_lChildren) Register(t.gameObject);
		}
		internal static void Unregister(GameObject go) { s_setObjects.Remove(go); }
		internal static GameObject[] AllObjects()
		{
			s_lObjects.RemoveAll(g => !s_setObjects.Contains(g));
			return s_lObjects.ToArray();
		}

		internal static void AddLive(MonoBehaviour mb)
		{
			if (mb.m_bListed) return;
			mb.m_bListed = true;
			s_lLive.Add(mb);
		}
		static MonoBehaviour[] Live()
		{
			s_lLive.RemoveAll(m => { if (m.m_bLive && !m.m_bDestroyed) return false; m.m_bListed = false; return true; });
			return s_lLive.ToArray();
		}

		// Calls a message; exceptions are logged as Unity does and the frame goes on.
		// A message that returns an IEnumerator is run as a coroutine (unless bStart is false).
		internal static object Invoke(MethodInfo mi, object target, object[] args, bool bStart = true)
		{
			try
			{
				object r = mi.Invoke(target, args);
				MonoBehaviour mb = target as MonoBehaviour;
				if (bStart && r is IEnumerator && mb != null && mb.gameObject.IsLive) StartRoutine(mb, (IEnumerator)r, null);
				return r;
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		static void RunStarts()
		{
			for (int n = 0; n < 100; n++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in Live())
				{
					if (mb.m_bStarted || !mb.m_bLive || mb.m_bDestroyed) continue;
					mb.m_bStarted = any = true;
					mb.Call("Start");
				}
				if (!any) break;
			}
		}

		static void RunMessage(string message)
		{
			foreach (MonoBehaviour mb in Live())
			{
				if (!mb.m_bLive || !mb.m_bStarted || mb.m_bDestroyed) continue;
				MethodInfo mi = MonoBehaviour.FindMessage(mb.GetType(), message, null);
				if (mi != null) Invoke(mi, mb, null);
			}
		}

		// --- coroutines ---
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { m_pOwner = owner, m_pRoot = routine, m_strName = name };
			c.m_stack.Push(routine);
			s_lRoutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopRoutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_lRoutines) if (c.m_pOwner == (object)owner && match(c)) c.m_bDone = true;
		}

		static void Step(Coroutine c)
		{
			c.m_iLastFrame = Time.frameCount;
			c.m_pWait = null;
			while (!c.m_bDone)
			{
				IEnumerator top = c.m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.m_bDone = true; return; }
				if (c.m_bDone) return;
				if (!more)
				{
					c.m_stack.Pop();
					if (c.m_stack.Count == 0) { c.m_bDone = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.m_stack.Push((IEnumerator)y); continue; }
				c.m_pWait = y;
				if (y is WaitForSeconds) c.m_fWakeTime = Time.time + ((WaitForSeconds)y).m_fSeconds;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.m_pWait;
			if (endOfFrame) return w is WaitForEndOfFrame;
			if (w is WaitForEndOfFrame || c.m_iLastFrame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= c.m_fWakeTime;
			if (w is Coroutine) return ((Coroutine)w).m_bDone;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_lRoutines.ToArray())
			{
				if (c.m_bDone) continue;
				if (c.m_pOwner.m_bDestroyed || !c.m_pOwner.gameObject.IsLive) { c.m_bDone = true; continue; }
				if (Ready(c, endOfFrame)) Step(c);
			}
			s_lRoutines.RemoveAll(c => c.m_bDone);
		}

		// --- timers: Invoke, Destroy(obj, t), engine callbacks ---
		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
		{
			s_lTimers.Add(new Timer { m_pOwner = owner, m_strName = name, m_fTime = Time.time + time, m_fRepeat = repeat });
		}
		internal static void After(float time, Action a) { s_lTimers.Add(new Timer { m_fTime = Time.time + time, m_fRepeat = -1f, m_pAction = a }); }
		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			s_lTimers.RemoveAll(t => t.m_pOwner == (object)owner && (name == null || t.m_strName == name));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			return s_lTimers.Exists(t => t.m_pOwner == (object)owner && (name == null || t.m_strName == name));
		}
		static void RunTimers()
		{
			foreach (Timer t in s_lTimers.ToArray())
			{
				if (t.m_fTime > Time.time || !s_lTimers.Contains(t)) continue;
				if (t.m_fRepeat > 0f) t.m_fTime += t.m_fRepeat;
				else s_lTimers.Remove(t);
				if (t.m_pAction != null) { try { t.m_pAction(); } catch (Exception e) { Debug.LogException(e); } continue; }
				if (t.m_pOwner.m_bDestroyed) { s_lTimers.Remove(t); continue; }
				MethodInfo mi = MonoBehaviour.FindMessage(t.m_pOwner.GetType(), t.m_strName, null);
				if (mi == null) { Debug.LogError("Trying to Invoke method: " + t.m_pOwner.GetType().Name + "." + t.m_strName + " couldn't be called."); continue; }
				Invoke(mi, t.m_pOwner, mi.GetParameters().Length == 0 ? null : new object[1]);
			}
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (t > 0f) After(t, () => { if (!obj.m_bDestroyed) obj.DestroyNow(); });
			else if (!s_lDestroy.Contains(obj)) s_lDestroy.Add(obj);
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		// Stand-in: advances with the frames (the Player paces frames to real time).
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
