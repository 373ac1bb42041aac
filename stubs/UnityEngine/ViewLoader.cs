// Stand-in for Unity's prefab loading: builds a GameObject asset from a text view (Resources/<path>.view).
// The view format:
//   One line per GameObject; two spaces of indentation per level give the hierarchy (first line = root;
//   the root takes the asset's name). Blank lines and lines starting with '#' are ignored.
//   Line:  `Name : tok tok tok ...`   (the ` : ` part may be absent for a plain object)
//   Tokens are separated by spaces; a value may be double-quoted to hold spaces (`text="Hello world"`,
//   with \" \\ and \n inside quotes).
//   A token without '=' is a component type, by simple class name in the loaded assemblies (Transform is
//   implicit). `field=value` sets a field or property (public or not, base classes searched) of the
//   component named just before it (or, when it has no such member, of the nearest earlier component of
//   the line that has it); before the first component it sets the GameObject's `active`,
//   `layer` or `tag`.
//   Values convert by the member's type: string; numbers; bool; enums (name, `A|B` for flags);
//   Vector2/3/4, Quaternion (euler x,y,z) and Color as `x,y,z[,w]`; a GameObject/Transform/Component as a
//   PATH from the view root (`.` = the root; a Component: the one of that type on that object); other
//   assets (Texture, Material, ...) as a Resources path; arrays and List<T> as comma-separated values
//   (`;` may separate elements instead); an EventDelegate or List<EventDelegate> as
//   `Path/To/Object:ComponentType.Method` entries, comma-separated (the component is taken from that
//   object or, failing that, its nearest parent that has it); `...Method(Path/To/Arg)` passes the
//   object at that path to a method that takes one GameObject.
//   An unknown component type or member, a missing path or a bad value throws with file and line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class ViewLoader
	{
		class Pending { public Component m_pComp; public string m_strKey, m_strValue; public int m_iLine; }

		internal static GameObject Load(string text, string name, string file)
		{
			GameObject root = null;
			List<GameObject> stack = new List<GameObject>();
			List<Pending> sets = new List<Pending>();
			string[] lines = text.Replace("\r", "").Split('\n');
			for (int n = 0; n < lines.Length; n++)
			{
				string line = lines[n];
				string body = line.TrimStart(' ');
				if (body.Trim().Length == 0 || body.StartsWith("#")) continue;
				int indent = line.Length - body.Length;
				string where = file + ":" + (n + 1) + ": ";
				if (indent % 2 != 0 || indent / 2 > stack.Count || (root == null && indent != 0) || (root != null && indent == 0))
					throw new FormatException(where + "bad indentation");
				int level = indent / 2;
				stack.RemoveRange(level, stack.Count - level);

				string objName = body.TrimEnd(), rest = "";
				int sep = body.IndexOf(" : ");
				if (sep >= 0) { objName = body.Substring(0, sep).Trim(); rest = body.Substring(sep + 3); }
				else if (objName.EndsWith(" :")) objName = objName.Substring(0, objName.Length - 2).Trim();

				GameObject go = new GameObject(objName, false);
				if (root == null) { root = go; go.m_bAsset = true; go.m_strName = name; }
				else
				{
					Transform p = stack[stack.Count - 1].transform;
					go.transform.m_pParent = p;
					p.m_lChildren.Add(go.transform);
				}
				stack.Add(go);

				Component comp = null;
				List<Component> lineComps = new List<Component>();
				foreach (string tok in Tokens(rest, where))
				{
					int eq = tok.IndexOf('=');
					if (eq < 0)
					{
						Type t = FindType(tok, typeof(Component));
						if (t == null || t.IsAbstract) throw new FormatException(where + "unknown component type '" + tok + "'");
						comp = t == typeof(Transform) ? go.transform : go.NewComponent(t);
						lineComps.Insert(0, comp);
						continue;
					}
					string key = tok.Substring(0, eq), val = tok.Substring(eq + 1);
					if (comp != null)
					{
						Component owner = lineComps.Find(c => HasMember(c.GetType(), key)) ?? comp;
						sets.Add(new Pending { m_pComp = owner, m_strKey = key, m_strValue = val, m_iLine = n + 1 });
						continue;
					}
					try
					{
						if (key == "active") go.m_bActive = ParseBool(val);
						else if (key == "layer") go.m_iLayer = int.TryParse(val, out int l) ? l : LayerMask.NameToLayer(val);
						else if (key == "tag") go.m_strTag = val;
						else throw new FormatException("unknown GameObject property '" + key + "'");
					}
					catch (FormatException e) { throw new FormatException(where + e.Message); }
				}
			}
			if (root == null) throw new FormatException(file + ": empty view");
			foreach (Pending p in sets)
			{
				string where = file + ":" + p.m_iLine + ": ";
				try { Set(p.m_pComp, p.m_strKey, p.m_strValue, root); }
				catch (Exception e) when (!(e is FormatException && e.Message.StartsWith(file))) { throw new FormatException(where + p.m_pComp.GetType().Name + "." + p.m_strKey + ": " + (e is TargetInvocationException ? e.InnerException : e).Message, e); }
			}
			return root;
		}

		static List<string> Tokens(string s, string where)
		{
			List<string> l = new List<string>();
			StringBuilder b = new StringBuilder();
			bool quoted = false, any = false;
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (quoted)
				{
					if (c == '\\' && i + 1 < s.Length) { char e = s[++i]; b.Append(e == 'n' ? '\n' : e); }
					else if (c == '"') quoted = false;
					else b.Append(c);
				}
				else if (c == '"') { quoted = any = true; }
				else if (c == ' ' || c == '\t') { if (any || b.Length > 0) l.Add(b.ToString()); b.Clear(); any = false; }
				else b.Append(c);
			}
			if (quoted) throw new FormatException(where + "unclosed quote");
			if (any || b.Length > 0) l.Add(b.ToString());
			return l;
		}

		static Dictionary<string, List<Type>> s_dicTypes;
		static int s_iAssemblies;
		internal static Type FindType(string name, Type baseType)
		{
			var asms = AppDomain.CurrentDomain.GetAssemblies();
			if (s_dicTypes == null || asms.Length != s_iAssemblies || !s_dicTypes.ContainsKey(name))
			{
				foreach (string a in new[] { "Game", "NGUI", "Plugins" }) { try { Assembly.Load(a); } catch (Exception) { } }
				asms = AppDomain.CurrentDomain.GetAssemblies();
				s_iAssemblies = asms.Length;
				s_dicTypes = new Dictionary<string, List<Type>>();
				foreach (Assembly asm in asms)
				{
					Type[] ts;
					try { ts = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
					foreach (Type t in ts)
					{
						if (t == null) continue;
						List<Type> l;
						if (!s_dicTypes.TryGetValue(t.Name, out l)) s_dicTypes[t.Name] = l = new List<Type>();
						l.Add(t);
					}
				}
			}
			List<Type> found;
			if (!s_dicTypes.TryGetValue(name, out found)) return null;
			Type best = null;
			foreach (Type t in found)
				if (baseType.IsAssignableFrom(t) && (best == null || t.Namespace == null || (t.Namespace == "UnityEngine" && best.Namespace != null))) best = t;
			return best;
		}

		static bool HasMember(Type type, string key)
		{
			const BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null; t = t.BaseType)
				if (t.GetField(key, bf | BindingFlags.DeclaredOnly) != null || t.GetProperty(key, bf | BindingFlags.DeclaredOnly) != null)
					return true;
			return false;
		}

		static void Set(Component comp, string key, string val, GameObject root)
		{
			for (Type t = comp.GetType(); t != null; t = t.BaseType)
			{
				const BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo f = t.GetField(key, bf);
				if (f != null) { f.SetValue(comp, Convert(val, f.FieldType, root, f.GetValue(comp))); return; }
				PropertyInfo p = t.GetProperty(key, bf);
				if (p != null && p.GetIndexParameters().Length == 0)
				{
					MethodInfo setter = p.GetSetMethod(true);
					if (setter == null) throw new FormatException("property has no setter");
					setter.Invoke(comp, new[] { Convert(val, p.PropertyType, root, p.GetGetMethod(true)?.Invoke(comp, null)) });
					return;
				}
			}
			throw new FormatException("unknown member '" + key + "' of " + comp.GetType().Name);
		}

		static float F(string s) { return float.Parse(s.Trim().TrimEnd('f', 'F'), NumberStyles.Float, CultureInfo.InvariantCulture); }
		static bool ParseBool(string s)
		{
			if (s == "1") return true;
			if (s == "0") return false;
			return bool.Parse(s);
		}
		static float[] Floats(string s, int min, int max)
		{
			string[] p = s.Split(',');
			if (p.Length < min || p.Length > max) throw new FormatException("expected " + min + (max > min ? ".." + max : "") + " numbers: '" + s + "'");
			float[] r = new float[p.Length];
			for (int i = 0; i < p.Length; i++) r[i] = F(p[i]);
			return r;
		}
		static int Width(Type t)
		{
			if (t == typeof(Vector2)) return 2;
			if (t == typeof(Vector3) || t == typeof(Quaternion)) return 3;
			if (t == typeof(Vector4) || t == typeof(Color)) return 4;
			return 1;
		}

		static object Convert(string s, Type t, GameObject root, object current)
		{
			if (t == typeof(string)) return s;
			if (t == typeof(bool)) return ParseBool(s);
			if (t.IsEnum)
			{
				if (long.TryParse(s, out long n)) return Enum.ToObject(t, n);
				return Enum.Parse(t, s.Replace('|', ','));
			}
			if (t.IsPrimitive || t == typeof(decimal))
				return System.Convert.ChangeType(t == typeof(float) || t == typeof(double) ? (object)s.TrimEnd('f', 'F') : s, t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector2)) { float[] a = Floats(s, 2, 2); return new Vector2(a[0], a[1]); }
			if (t == typeof(Vector3)) { float[] a = Floats(s, 2, 3); return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0f); }
			if (t == typeof(Vector4)) { float[] a = Floats(s, 4, 4); return new Vector4(a[0], a[1], a[2], a[3]); }
			if (t == typeof(Quaternion)) { float[] a = Floats(s, 3, 4); return a.Length == 3 ? Quaternion.Euler(a[0], a[1], a[2]) : new Quaternion(a[0], a[1], a[2], a[3]); }
			if (t == typeof(Color)) { float[] a = Floats(s, 3, 4); return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1f); }
			if (t.Name == "EventDelegate") return Delegates(s, t, root)[0];
			bool isList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
			if (t.IsArray || isList)
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				List<object> items = new List<object>();
				if (et.Name == "EventDelegate") items = Delegates(s, et, root);
				else if (s.Length > 0)
				{
					string[] parts = s.Split(s.IndexOf(';') >= 0 ? ';' : ',');
					int w = s.IndexOf(';') >= 0 ? 1 : Width(et);
					if (parts.Length % w != 0) throw new FormatException("expected groups of " + w + " numbers: '" + s + "'");
					for (int i = 0; i < parts.Length; i += w)
						items.Add(Convert(string.Join(",", parts, i, w), et, root, null));
				}
				if (t.IsArray)
				{
					Array arr = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
					return arr;
				}
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object o in items) list.Add(o);
				return list;
			}
			if (t == typeof(GameObject)) return Path(s, root).gameObject;
			if (t == typeof(Transform)) return Path(s, root);
			if (typeof(Component).IsAssignableFrom(t))
			{
				Transform tr = FindPath(s, root);
				Component c = tr != null ? tr.gameObject.GetComponent(t) : Resources.Load(s, t) as Component;
				if (c == null) throw new FormatException(tr == null ? "no object at path '" + s + "'" : "no " + t.Name + " on '" + s + "'");
				return c;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				Object o = Resources.Load(s, t);
				if (o == null) throw new FormatException("no asset '" + s + "'");
				return o;
			}
			throw new FormatException("cannot convert '" + s + "' to " + t.Name);
		}

		static Transform FindPath(string s, GameObject root)
		{
			if (s == "." || s == "") return root.transform;
			if (s.StartsWith("./")) s = s.Substring(2);
			Transform t = root.transform.Find(s);
			if (t == null && (s.StartsWith(root.m_strName + "/"))) t = root.transform.Find(s.Substring(root.m_strName.Length + 1));
			return t;
		}
		static Transform Path(string s, GameObject root)
		{
			Transform t = FindPath(s, root);
			if (t == null) throw new FormatException("no object at path '" + s + "'");
			return t;
		}

		static List<object> Delegates(string s, Type edType, GameObject root)
		{
			List<object> l = new List<object>();
			foreach (string entry in s.Split(','))
			{
				if (entry.Length == 0) continue;
				string call = entry, argPath = null;
				int open = entry.IndexOf('(');
				if (open > 0 && entry.EndsWith(")")) { call = entry.Substring(0, open); argPath = entry.Substring(open + 1, entry.Length - open - 2); }
				int colon = call.LastIndexOf(':'), dot = call.LastIndexOf('.');
				if (colon < 0 || dot < colon) throw new FormatException("expected Path:Component.Method, got '" + entry + "'");
				string compName = call.Substring(colon + 1, dot - colon - 1), method = call.Substring(dot + 1);
				Transform tr = Path(entry.Substring(0, colon), root);
				Type ct = FindType(compName, typeof(MonoBehaviour));
				if (ct == null) throw new FormatException("unknown component type '" + compName + "'");
				Component target = null;
				for (Transform p = tr; p != null && target == null; p = p.m_pParent) target = p.gameObject.GetComponent(ct);
				if (target == null) throw new FormatException("no " + compName + " on '" + entry.Substring(0, colon) + "' or its parents");
				if (argPath != null) { l.Add(Activator.CreateInstance(edType, target, method, Path(argPath, root).gameObject)); continue; }
				if (MonoBehaviour.FindMessage(ct, method, null) == null) throw new FormatException("no method " + compName + "." + method);
				l.Add(Activator.CreateInstance(edType, target, method));
			}
			return l;
		}
	}
}
