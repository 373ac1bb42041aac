// Stand-in for UnityEngine's MonoBehaviour: the messages (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable, OnDestroy...) found by reflection at any visibility, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_bAwoken, m_bLive, m_bStarted, m_bListed;

		internal void DoAwake()
		{
			if (m_bAwoken) return;
			m_bAwoken = true;
			Call("Awake");
		}
		internal void DoEnable()
		{
			if (m_bLive || !m_bAwoken || m_bDestroyed) return;
			m_bLive = true;
			Engine.AddLive(this);
			Call("OnEnable");
		}
		internal void DoDisable()
		{
			if (!m_bLive) return;
			m_bLive = false;
			Call("OnDisable");
		}
		internal void Kill()
		{
			if (m_bDestroyed) return;
			DoDisable();
			StopAllCoroutines();
			CancelInvoke();
			if (m_bAwoken) Call("OnDestroy");
			m_bDestroyed = true;
		}
		internal void Call(string message)
		{
			MethodInfo mi = FindMessage(GetType(), message, null);
			if (mi != null) Engine.Invoke(mi, this, null);
		}

		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_dicMsg = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		// The method named so (any visibility, on the class or a base class) with no parameter or one.
		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			Dictionary<string, MethodInfo[]> d;
			MethodInfo[] a;
			lock (s_dicMsg)
			{
				if (!s_dicMsg.TryGetValue(type, out d)) s_dicMsg[type] = d = new Dictionary<string, MethodInfo[]>();
				if (!d.TryGetValue(name, out a))
				{
					a = new MethodInfo[2];
					for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
							int n = mi.GetParameters().Length;
							if (n < 2 && a[n] == null) a[n] = mi;
						}
					d[name] = a;
				}
			}
			if (value != null && a[1] != null && a[1].GetParameters()[0].ParameterType.IsInstanceOfType(value)) return a[1];
			return a[0] ?? a[1];
		}

		// --- coroutines ---
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (!gameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartRoutine(this, routine, null);
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo mi = FindMessage(GetType(), methodName, value);
			if (mi == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			// For an inactive object this passes null to the IEnumerator overload, which returns
			// null before its inactive check, so nothing is logged; Unity logs the inactive-object
			// error for the string overload too.
			if (!gameObject.IsLive) return StartCoroutine((IEnumerator)null);
			IEnumerator e = Engine.Invoke(mi, this, mi.GetParameters().Length == 0 ? null : new object[] { value }, false) as IEnumerator;
			return e == null ? null : Engine.StartRoutine(this, e, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(this, c => c.m_pRoot == routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_bDone = true; }
		public void StopCoroutine(string methodName) { Engine.StopRoutines(this, c => c.m_strName == methodName); }
		public void StopAllCoroutines() { Engine.StopRoutines(this, c => true); }

		// --- invoke ---
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_pOwner;
		internal IEnumerator m_pRoot;
		internal string m_strName;
		internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_pWait;
		internal float m_fWakeTime;
		internal int m_iLastFrame;
		internal bool m_bDone;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds;
		public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
