// Stand-in for UnityEngine's Object, Component and Behaviour: names, instance ids, Unity's "a destroyed
// object equals null" comparison, Instantiate (deep copy of a hierarchy with field values, references
// inside the copy remapped), Destroy (end of frame) / DestroyImmediate, DontDestroyOnLoad, FindObject(s)OfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] static int s_iNextID = 1;
		[NonSerialized] internal int m_iInstanceID = s_iNextID++;
		[NonSerialized] internal bool m_bDestroyed;
		internal string m_strName = "";

		public virtual string name { get { return m_strName; } set { m_strName = value; } }
		public int GetInstanceID() { return m_iInstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return this == (o as Object) && (o is Object || o == null); }
		public override int GetHashCode() { return m_iInstanceID; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_bDestroyed; }
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null && go.IsAsset) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			Engine.DestroyLater(obj, t);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			// allowDestroyingAssets is ignored, so an asset is destroyed like any other object,
			// unlike Unity, which refuses to destroy an asset and logs an error unless it is true.
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}
		internal virtual void DestroyNow() { m_bDestroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			go.transform.root.gameObject.m_iScene = SceneManagement.SceneManager.DontDestroyScene;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			Object[] a = FindObjectsOfType(type);
			return a.Length > 0 ? a[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] a = FindObjectsOfType(typeof(T));
			T[] r = new T[a.Length];
			Array.Copy(a, r, a.Length);
			return r;
		}
		// Active objects (and their enabled-or-not components) of the loaded scenes.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> l = new List<Object>();
			foreach (GameObject go in Engine.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) l.Add(go);
				foreach (Component c in go.m_lComps) if (type.IsInstanceOfType(c)) l.Add(c);
			}
			return l.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, default(Vector3), default(Quaternion)); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }
		public static Object Instantiate(Object original) { return Clone(original, null, false, default(Vector3), default(Quaternion)); }

		static Object Clone(Object original, Transform parent, bool bPlace, Vector3 pos, Quaternion rot)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// Any other object is copied memberwise, so its reference-type fields stay shared
				// with the original, unlike Unity, which copies such an object through
				// serialization and gives it its own arrays and lists.
				Object o = (Object)original.MemberwiseClone();
				o.m_iInstanceID = s_iNextID++;
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(src, map);
			foreach (var kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Component) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map);
			copy.m_strName = src.m_strName + "(Clone)";
			copy.m_bAsset = false;
			copy.m_iScene = SceneManagement.SceneManager.ActiveScene;
			Transform t = copy.transform;
			if (parent != null) { t.m_pParent = parent; parent.m_lChildren.Add(t); }
			if (bPlace) { t.position = pos; t.rotation = rot; }
			Engine.Register(copy);
			if (copy.IsLive) GameObject.Activate(copy);
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.m_strName, false);
			map[src] = go;
			go.m_bActive = src.m_bActive; go.m_iLayer = src.m_iLayer; go.m_strTag = src.m_strTag;
			foreach (Component c in src.m_lComps)
			{
				Component n = c is Transform ? go.transform : go.NewComponent(c.GetType());
				map[c] = n;
			}
			foreach (Transform ch in src.transform.m_lChildren)
			{
				GameObject cg = CloneTree(ch.gameObject, map);
				cg.transform.m_pParent = go.transform;
				go.transform.m_lChildren.Add(cg.transform);
			}
			return go;
		}

		static readonly object NoCopy = new object();

		// Copies the instance fields (public and private, not [NonSerialized]) of a component or a
		// [Serializable] object (or NGUI's EventDelegate); Unity objects of the copied hierarchy are
		// remapped to their clones. A component's delegate fields are not copied (Unity does not serialize them).
		internal static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			bool top = from is Component;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied unless they are [NonSerialized], unlike Unity,
					// which copies a private field only when it is marked [SerializeField].
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (top && typeof(Delegate).IsAssignableFrom(f.FieldType))) continue;
					object v = CloneValue(f.GetValue(from), map);
					if (v != NoCopy) f.SetValue(to, v);
				}
		}

		static object CloneValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object done;
			if (v is Object) return map.TryGetValue(v, out done) ? done : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (map.TryGetValue(v, out done)) return done;
			Delegate d = v as Delegate;
			if (d != null)
			{
				// bound to an object of the copied hierarchy: bind the same method to its clone
				if (d.Target == null || !map.TryGetValue(d.Target, out done) || d.GetInvocationList().Length != 1) return v;
				return Delegate.CreateDelegate(t, done, d.Method, false) ?? v;
			}
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) { object e = CloneValue(a.GetValue(i), map); na.SetValue(e == NoCopy ? a.GetValue(i) : e, i); }
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object o in (IList)v) { object e = CloneValue(o, map); nl.Add(e == NoCopy ? o : e); }
				return nl;
			}
			if ((t.IsDefined(typeof(SerializableAttribute), false) || t.Name == "EventDelegate") && t.Assembly != typeof(object).Assembly)
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				CopyFields(v, n, t, map);
				return n;
			}
			return NoCopy;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_pGameObject;

		public GameObject gameObject { get { return m_pGameObject; } }
		public Transform transform { get { return m_pGameObject.transform; } }
		public override string name { get { return m_pGameObject.name; } set { m_pGameObject.name = value; } }
		public string tag { get { return m_pGameObject.tag; } set { m_pGameObject.tag = value; } }

		public T GetComponent<T>() { return m_pGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_pGameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_pGameObject.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return m_pGameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return m_pGameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_pGameObject.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type t) { return m_pGameObject.GetComponentInChildren(t); }
		public T[] GetComponentsInChildren<T>() { return m_pGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_pGameObject.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { m_pGameObject.GetComponentsInChildren<T>(includeInactive, result); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return m_pGameObject.GetComponentsInChildren(t, includeInactive); }
		public T GetComponentInParent<T>() { return m_pGameObject.GetComponentInParent<T>(); }
		public T GetComponentInParent<T>(bool includeInactive) { return m_pGameObject.GetComponentInParent<T>(includeInactive); }
		public Component GetComponentInParent(Type t) { return m_pGameObject.GetComponentInParent(t); }

		public void SendMessage(string methodName) { m_pGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_pGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_pGameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_pGameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_pGameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_pGameObject.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_pGameObject.SendMessageUpwards(methodName, value, options); }

		internal override void DestroyNow()
		{
			if (m_bDestroyed) return;
			// Destroying a Transform destroys its whole GameObject here, unlike Unity, which
			// refuses to destroy a Transform component and logs an error asking for the GameObject
			// to be destroyed instead.
			if (this is Transform) { m_pGameObject.DestroyNow(); return; }
			MonoBehaviour mb = this as MonoBehaviour;
			if (mb != null) mb.Kill();
			m_pGameObject?.m_lComps.Remove(this);
			m_bDestroyed = true;
		}
	}

	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;
		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value) return;
				m_bEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && !m_bDestroyed && m_pGameObject != null && m_pGameObject.IsLive) { if (value) mb.DoEnable(); else mb.DoDisable(); }
			}
		}
		public bool isActiveAndEnabled { get { return m_bEnabled && m_pGameObject != null && m_pGameObject.activeInHierarchy; } }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
