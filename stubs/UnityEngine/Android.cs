// Stand-in for UnityEngine's AndroidJavaObject / AndroidJavaClass / AndroidJavaProxy: a Java class name is
// served by the .NET class of the same full name (e.g. com.playservice.PlayService, in the Plugins
// stand-in); members are called by name and argument count through reflection. Without such a class the
// call is logged and returns default. UnityPlayer.currentActivity is a plain AndroidJavaObject.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected string m_strClass;
		protected Type m_pType;
		protected object m_pObj;

		internal AndroidJavaObject(string className, Type type, object obj) { m_strClass = className; m_pType = type; m_pObj = obj; }
		/// <summary>
		/// An unknown class name only logs and leaves the object empty; Unity throws an
		/// AndroidJavaException instead.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			m_strClass = className;
			m_pType = FindClass(className);
			if (m_pType == null) { Debug.Log("AndroidJavaObject: no stand-in for " + className); return; }
			try { m_pObj = Activator.CreateInstance(m_pType, args ?? new object[0]); }
			catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); }
		}

		internal static Type FindClass(string name)
		{
			try { Assembly.Load("Plugins"); } catch (Exception) { }
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			return null;
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args, m_pObj == null); }
		public T Call<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, args, m_pObj == null)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args, true); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, args, true)); }
		public T GetStatic<T>(string fieldName)
		{
			// currentActivity has nothing behind it here, so calls on it only log; Unity returns
			// the running Java activity.
			if (m_pType == null && m_strClass == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)new AndroidJavaObject("android.app.Activity", null, null);
			return Result<T>(GetMember(fieldName, true));
		}
		public void SetStatic<T>(string fieldName, T val) { SetMember(fieldName, val, true); }
		/// <summary>
		/// Does nothing; Unity's releases the Java reference.
		/// </summary>
		public void Dispose() { }

		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic;
		object Invoke(string name, object[] args, bool bStatic)
		{
			args = args ?? new object[0];
			if (m_pType == null) { Debug.Log("AndroidJavaObject " + m_strClass + "." + name + ": no stand-in"); return null; }
			foreach (MethodInfo mi in m_pType.GetMethods(All | (bStatic ? BindingFlags.Static : BindingFlags.Instance | BindingFlags.Static)))
			{
				if (mi.Name != name || mi.GetParameters().Length != args.Length || mi.IsGenericMethodDefinition) continue;
				ParameterInfo[] ps = mi.GetParameters();
				bool ok = true;
				for (int i = 0; i < ps.Length && ok; i++)
					ok = args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]);
				if (!ok) continue;
				try { return mi.Invoke(mi.IsStatic ? null : m_pObj, args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			}
			// No match only logs and gives null, so Call<T> returns default(T); Unity throws an
			// AndroidJavaException.
			Debug.Log("AndroidJavaObject " + m_strClass + "." + name + "(" + args.Length + " args): no such method");
			return null;
		}
		object GetMember(string name, bool bStatic)
		{
			if (m_pType == null) { Debug.Log("AndroidJavaObject " + m_strClass + "." + name + ": no stand-in"); return null; }
			BindingFlags bf = All | (bStatic ? BindingFlags.Static : BindingFlags.Instance);
			object target = bStatic ? null : m_pObj;
			FieldInfo f = m_pType.GetField(name, bf);
			if (f != null) return f.GetValue(target);
			PropertyInfo p = m_pType.GetProperty(name, bf);
			return p != null ? p.GetValue(target) : null;
		}
		void SetMember(string name, object val, bool bStatic)
		{
			if (m_pType == null) return;
			BindingFlags bf = All | (bStatic ? BindingFlags.Static : BindingFlags.Instance);
			object target = bStatic ? null : m_pObj;
			FieldInfo f = m_pType.GetField(name, bf);
			if (f != null) { f.SetValue(target, val); return; }
			m_pType.GetProperty(name, bf)?.SetValue(target, val);
		}
		static T Result<T>(object r)
		{
			if (r == null) return default(T);
			if (r is T) return (T)r;
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(r.GetType().FullName, r.GetType(), r);
			if (r is AndroidJavaObject && ((AndroidJavaObject)r).m_pObj is T) return (T)((AndroidJavaObject)r).m_pObj;
			return (T)Convert.ChangeType(r, typeof(T));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, FindClass(className), null)
		{
			if (m_pType == null) Debug.Log("AndroidJavaClass: no stand-in for " + className);
		}
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
		// Calls the proxy's own method of that name (as Java would through the interface).
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			// The method's result is dropped and a missing method is skipped; Unity's returns the
			// result as a Java object and throws for an unknown method.
			MethodInfo mi = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (mi != null) mi.Invoke(this, args);
			return null;
		}
	}
}
