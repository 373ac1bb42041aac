// Stand-in for UnityEngine's GameObject: name, active flags, layer, tag, components by type,
// SendMessage/BroadcastMessage/SendMessageUpwards, Find. Activation sends Awake/OnEnable/OnDisable as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_lComps = new List<Component>();
		internal bool m_bActive = true;
		internal int m_iLayer;
		internal string m_strTag = "Untagged";
		internal int m_iScene;		// scene of a root object (see SceneManager)
		internal bool m_bAsset;		// root of a loaded prefab: not in a scene, gets no messages
		Transform m_pTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool bInScene)
		{
			m_strName = name;
			m_pTransform = new Transform();
			m_pTransform.m_pGameObject = this;
			m_lComps.Add(m_pTransform);
			if (bInScene) { m_iScene = SceneManagement.SceneManager.ActiveScene; Engine.Register(this); }
		}

		public Transform transform { get { return m_pTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// This stub stores any int, whereas Unity accepts only layers 0 to 31 and logs an error
		/// otherwise.
		/// </summary>
		public int layer { get { return m_iLayer; } set { m_iLayer = value; } }
		/// <summary>
		/// This stub accepts any string as a tag, whereas Unity throws when the tag is not defined
		/// in the project.
		/// </summary>
		public string tag { get { return m_strTag; } set { m_strTag = value; } }
		public bool activeSelf { get { return m_bActive; } }
		public bool activeInHierarchy { get { return ActiveChain; } }
		internal bool ActiveChain { get { return m_bActive && (m_pTransform.m_pParent == null || m_pTransform.m_pParent.gameObject.ActiveChain); } }
		internal GameObject Root { get { return m_pTransform.root.gameObject; } }
		internal bool IsAsset { get { return Root.m_bAsset; } }
		// active in a scene: receives messages
		internal bool IsLive { get { return !m_bDestroyed && ActiveChain && !IsAsset && Engine.s_iSuspend == 0; } }

		public void SetActive(bool value)
		{
			if (m_bActive == value) return;
			bool was = IsLive;
			m_bActive = value;
			bool now = IsLive;
			if (!was && now) Activate(this);
			else if (was && !now) Deactivate(this);
		}

		// Awake (first time) and OnEnable for the live behaviours of the tree, parents first.
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_lComps.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_bDestroyed || !go.IsLive) continue;
				mb.DoAwake();
				if (mb.m_bEnabled && go.IsLive) mb.DoEnable();
			}
			foreach (Transform t in go.m_pTransform.m_lChildren.ToArray())
				if (t.gameObject.IsLive) Activate(t.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Transform t in go.m_pTransform.m_lChildren.ToArray())
				if (t.gameObject.m_bActive) Deactivate(t.gameObject);
			foreach (Component c in go.m_lComps.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				mb.StopAllCoroutines();
				mb.DoDisable();
			}
		}

		internal Component NewComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.m_pGameObject = this;
			m_lComps.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_pTransform;
			Component c = NewComponent(componentType);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && IsLive)
			{
				mb.DoAwake();
				if (mb.m_bEnabled && IsLive && !mb.m_bDestroyed) mb.DoEnable();
			}
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_lComps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { List<T> l = new List<T>(); Collect(l, false, true, false); return l.ToArray(); }
		public void GetComponents<T>(List<T> results) { results.Clear(); Collect(results, false, true, false); }
		public Component[] GetComponents(Type type) { List<Component> l = new List<Component>(); CollectT(type, l, false, true, false); return l.ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type t) { return GetComponentInChildren(t, false); }
		public Component GetComponentInChildren(Type t, bool includeInactive)
		{
			List<Component> l = new List<Component>();
			CollectT(t, l, true, includeInactive, true);
			return l.Count > 0 ? l[0] : null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> l = new List<T>(); Collect(l, true, includeInactive, false); return l.ToArray(); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); Collect(results, true, includeInactive, false); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { List<Component> l = new List<Component>(); CollectT(t, l, true, includeInactive, false); return l.ToArray(); }

		public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
		public T GetComponentInParent<T>(bool includeInactive) { return (T)(object)GetComponentInParent(typeof(T), includeInactive); }
		public Component GetComponentInParent(Type t) { return GetComponentInParent(t, false); }
		public Component GetComponentInParent(Type t, bool includeInactive)
		{
			for (Transform p = m_pTransform; p != null; p = p.m_pParent)
			{
				if (!includeInactive && !p.gameObject.ActiveChain) continue;
				Component c = p.gameObject.GetComponent(t);
				if (c != null) return c;
			}
			return null;
		}

		void Collect<T>(List<T> l, bool deep, bool includeInactive, bool first)
		{
			List<Component> lc = new List<Component>();
			CollectT(typeof(T), lc, deep, includeInactive, first);
			foreach (Component c in lc) l.Add((T)(object)c);
		}
		void CollectT(Type t, List<Component> l, bool deep, bool includeInactive, bool first)
		{
			if (!includeInactive && !ActiveChain) return;
			foreach (Component c in m_lComps)
				if (t.IsInstanceOfType(c)) { l.Add(c); if (first) return; }
			if (!deep) return;
			foreach (Transform ch in m_pTransform.m_lChildren)
			{
				ch.gameObject.CollectT(t, l, true, includeInactive, first);
				if (first && l.Count > 0) return;
			}
		}

		// --- messages ---
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		bool Broadcast(string methodName, object parameter)
		{
			bool r = Deliver(methodName, parameter);
			foreach (Transform ch in m_pTransform.m_lChildren.ToArray()) r |= ch.gameObject.Broadcast(methodName, parameter);
			return r;
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool r = false;
			for (Transform p = m_pTransform; p != null; p = p.m_pParent) r |= p.gameObject.Deliver(methodName, value);
			if (!r && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		// Calls methodName (any visibility, no argument or one) on every MonoBehaviour of this object;
		// as in Unity, inactive objects get no messages.
		internal bool Deliver(string methodName, object value)
		{
			bool r = false;
			if (!ActiveChain) return false;
			foreach (Component c in m_lComps.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_bDestroyed) continue;
				MethodInfo mi = MonoBehaviour.FindMessage(c.GetType(), methodName, value);
				if (mi == null) continue;
				r = true;
				object[] args = mi.GetParameters().Length == 0 ? null : new object[] { value ?? DefaultOf(mi.GetParameters()[0].ParameterType) };
				Engine.Invoke(mi, c, args);
			}
			return r;
		}
		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		// --- find ---
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.AllObjects())
			{
				if (go.m_pTransform.m_pParent != null || !go.m_bActive) continue;
				if (name.IndexOf('/') >= 0)
				{
					string n = name.TrimStart('/');
					int i = n.IndexOf('/');
					if (i < 0) { if (go.m_strName == n) return go; continue; }
					if (go.m_strName != n.Substring(0, i)) continue;
					Transform t = go.m_pTransform.Find(n.Substring(i + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				else
				{
					GameObject r = FindIn(go, name);
					if (r != null) return r;
				}
			}
			return null;
		}
		static GameObject FindIn(GameObject go, string name)
		{
			if (!go.m_bActive) return null;
			if (go.m_strName == name) return go;
			foreach (Transform ch in go.m_pTransform.m_lChildren)
			{
				GameObject r = FindIn(ch.gameObject, name);
				if (r != null) return r;
			}
			return null;
		}

		internal override void DestroyNow()
		{
			if (m_bDestroyed) return;
			if (IsLive) Deactivate(this);
			foreach (Transform ch in m_pTransform.m_lChildren.ToArray()) ch.gameObject.DestroyNow();
			foreach (Component c in m_lComps.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) mb.Kill();
			}
			if (m_pTransform.m_pParent != null) m_pTransform.m_pParent.m_lChildren.Remove(m_pTransform);
			m_pTransform.m_pParent = null;
			foreach (Component c in m_lComps) c.m_bDestroyed = true;
			m_bDestroyed = true;
			Engine.Unregister(this);
		}
	}
}
