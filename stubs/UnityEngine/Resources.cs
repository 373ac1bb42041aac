// Stand-in for UnityEngine's Resources and TextAsset. Root folder: Resources.RootPath (stand-in, settable;
// default env GAME_RESOURCES, else the Resources/ folder beside Game.sln above the program).
// <path>.view -> a GameObject asset built from the view (cached, gets no messages until instantiated);
// <path>.txt/.xml/.bytes -> TextAsset; other asset types asked for -> a blank placeholder named after the path.
// Lookups ignore case, as Unity's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_aBytes;
		string m_strText;
		TextAsset() { }
		internal TextAsset(string name, byte[] bytes) { m_strName = name; m_aBytes = bytes; }
		public string text { get { return m_strText ?? (m_strText = Decode(m_aBytes)); } }
		public byte[] bytes { get { return m_aBytes ?? Encoding.UTF8.GetBytes(m_strText ?? ""); } }
		public override string ToString() { return text; }
		internal static string Decode(byte[] a)
		{
			if (a == null) return "";
			string s = Encoding.UTF8.GetString(a);
			return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
		}
	}

	public static class Resources
	{
		static string s_strRoot;
		static Dictionary<string, List<string>> s_dicFiles;	// lower-case path without extension -> files
		static Dictionary<string, Object> s_dicCache = new Dictionary<string, Object>();
		static Dictionary<string, GameObject> s_dicViews = new Dictionary<string, GameObject>();

		public static string RootPath
		{
			get
			{
				if (s_strRoot != null) return s_strRoot;
				string p = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				if (string.IsNullOrEmpty(p))
					for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Resources")) && File.Exists(Path.Combine(d.FullName, "Game.sln"))) { p = Path.Combine(d.FullName, "Resources"); break; }
				return s_strRoot = p ?? "Resources";
			}
			set { s_strRoot = value; s_dicFiles = null; s_dicCache.Clear(); s_dicViews.Clear(); }
		}

		static List<string> Files(string path)
		{
			if (s_dicFiles == null)
			{
				s_dicFiles = new Dictionary<string, List<string>>();
				if (Directory.Exists(RootPath))
					foreach (string f in Directory.GetFiles(RootPath, "*", SearchOption.AllDirectories))
					{
						string rel = Path.GetRelativePath(RootPath, f).Replace('\\', '/');
						string key = Key(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length));
						List<string> l;
						if (!s_dicFiles.TryGetValue(key, out l)) s_dicFiles[key] = l = new List<string>();
						l.Add(f);
					}
			}
			List<string> r;
			return s_dicFiles.TryGetValue(Key(path), out r) ? r : null;
		}
		static string Key(string path) { return path.Replace('\\', '/').Trim('/').ToLowerInvariant(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			string key = Key(path) + "|" + systemTypeInstance.FullName;
			Object o;
			if (s_dicCache.TryGetValue(key, out o) && o != null) return o;
			o = Find(path, systemTypeInstance);
			if (o != null) s_dicCache[key] = o;
			return o;
		}

		static Object Find(string path, Type type)
		{
			List<string> files = Files(path);
			string name = Path.GetFileName(path.TrimEnd('/'));
			if (files != null)
				foreach (string f in files)
				{
					string ext = Path.GetExtension(f).ToLowerInvariant();
					name = Path.GetFileNameWithoutExtension(f);
					if (ext == ".view")
					{
						GameObject go;
						if (!s_dicViews.TryGetValue(f, out go) || go == null) s_dicViews[f] = go = ViewLoader.Load(File.ReadAllText(f), name, f);
						if (type.IsAssignableFrom(typeof(GameObject))) return go;
						if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
					}
					else if ((ext == ".txt" || ext == ".xml" || ext == ".bytes") && type.IsAssignableFrom(typeof(TextAsset)))
						return new TextAsset(name, File.ReadAllBytes(f));
				}
			// Unity's Resources.Load gives null when no asset is found. This stub instead returns
			// a new blank object for any concrete Object type other than GameObject, a Component,
			// or TextAsset. It does so both when no file exists at the path and when files exist
			// but none matches the asked type. In the second case the object takes the name of the
			// last file checked.
			return Placeholder(type, name);
		}

		// A blank object of an asked asset type (null for GameObject, components, text and untyped loads).
		internal static Object Placeholder(Type type, string name)
		{
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(TextAsset) || type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object
		{
			Object[] a = LoadAll(path, typeof(T));
			T[] r = new T[a.Length];
			Array.Copy(a, r, a.Length);
			return r;
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> l = new List<Object>();
			string dir = Key(path);
			Files("");
			foreach (string k in new List<string>(s_dicFiles.Keys))
				if (k == dir || dir.Length == 0 || k.StartsWith(dir + "/"))
				{
					Object o = Load(k, systemTypeInstance);
					if (o != null) l.Add(o);
				}
			return l.ToArray();
		}

		// Every loaded object of the type: scene objects (inactive too) and loaded assets.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> l = new List<Object>();
			List<GameObject> gos = new List<GameObject>(Engine.AllObjects());
			foreach (Object o in s_dicCache.Values)
			{
				GameObject go = o as GameObject;
				if (go != null) AddTree(go, gos);
				else if (o != null && type.IsInstanceOfType(o) && !l.Contains(o)) l.Add(o);
			}
			foreach (GameObject go in gos)
			{
				if (type.IsInstanceOfType(go)) l.Add(go);
				foreach (Component c in go.m_lComps) if (type.IsInstanceOfType(c)) l.Add(c);
			}
			return l.ToArray();
		}
		static void AddTree(GameObject go, List<GameObject> l)
		{
			if (go.m_bDestroyed || l.Contains(go)) return;
			l.Add(go);
			foreach (Transform t in go.transform.m_lChildren) AddTree(t.gameObject, l);
		}

		// Stand-in: builds a view (see ViewLoader) from its text, as a GameObject asset named `name`.
		public static GameObject LoadViewText(string text, string name) { return ViewLoader.Load(text, name, name + ".view"); }

		internal static void Reset()
		{
			s_strRoot = null; s_dicFiles = null;
			s_dicCache.Clear(); s_dicViews.Clear();
		}
	}
}
