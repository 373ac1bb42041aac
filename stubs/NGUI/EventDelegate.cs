// Stand-in for NGUI's EventDelegate: a call to a method, given either as a C# callback or as a target
// MonoBehaviour and a method name (what the inspector stores), found by reflection; the method takes no
// argument, or the one object the inspector gives it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour	m_pTarget;
	string			m_pMethodName;
	Callback		m_pCallback;
	UnityEngine.Object	m_pArg;

	public EventDelegate(Callback call) { m_pCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		m_pTarget = target;
		m_pMethodName = methodName;
	}
	public EventDelegate(MonoBehaviour target, string methodName, UnityEngine.Object arg) : this(target, methodName)
	{
		m_pArg = arg;
	}

	public bool Execute()
	{
		if (m_pArg != null && m_pTarget != null)
		{
			for (Type t = m_pTarget.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo mi = t.GetMethod(m_pMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { m_pArg.GetType() }, null);
				if (mi != null) { mi.Invoke(m_pTarget, new object[] { m_pArg }); return true; }
			}
		}
		if (m_pCallback == null && m_pTarget != null)
		{
			for (Type t = m_pTarget.GetType(); m_pCallback == null && t != null; t = t.BaseType)
			{
				MethodInfo mi = t.GetMethod(m_pMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (mi != null) m_pCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), m_pTarget, mi);
			}
			if (m_pCallback == null) Debug.LogWarning("EventDelegate: no method " + m_pMethodName + " on " + m_pTarget);
		}
		if (m_pCallback == null) return false;
		m_pCallback();
		return true;
	}

	static public void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		// Runs each delegate and keeps it in the list. NGUI's own Execute also removes delegates
		// marked oneShot after they run, and this stub has no such flag.
		foreach (EventDelegate d in list.ToArray())
			if (d != null) d.Execute();
	}

	static public EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
			if (d.m_pCallback == callback) return d;
		EventDelegate n = new EventDelegate(callback);
		list.Add(n);
		return n;
	}

	static public void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	static public bool Remove(List<EventDelegate> list, Callback callback)
	{
		return list.RemoveAll(d => d.m_pCallback == callback) > 0;
	}
}
