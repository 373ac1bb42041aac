// The Player's typed commands (show, click, press, release, type, wait, quit): they stand in for looking
// at the screen and touching it. The tests drive the game through the same class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Player
{
	public class Shell
	{
		/// <summary> Length of one frame in seconds. </summary>
		public const float Step = 1f / 30f;

		readonly TextWriter m_pOut;
		/// <summary> When set, wait sleeps so that frames follow real time (the Player); tests run them as fast as they go. </summary>
		public bool m_bRealTime;

		public Shell(TextWriter output, bool realTime)
		{
			m_pOut = output;
			m_bRealTime = realTime;
		}

		/// <summary> Runs one command line; returns false on quit. </summary>
		public bool Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return true;
			string[] parts = line.Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			switch (parts[0])
			{
			case "show": m_pOut.Write(Show()); break;
			case "click": Deliver(arg, UICamera.Click); break;
			case "press": Deliver(arg, UICamera.Press); break;
			case "release": Deliver(arg, UICamera.Release); break;
			case "type":
				{
					string[] a = arg.Split(new[] { ' ' }, 2);
					Deliver(a[0], go => UICamera.Type(go, a.Length > 1 ? a[1] : string.Empty));
					break;
				}
			case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "quit": return false;
			default: m_pOut.WriteLine("unknown command: " + parts[0]); break;
			}
			return !Application.isQuitting;
		}

		/// <summary> Runs frames for the given seconds of game time. </summary>
		public void Wait(float seconds)
		{
			for (float t = 0; t < seconds && !Application.isQuitting; t += Step)
				Frame();
		}

		public void Frame()
		{
			if (m_bRealTime)
				System.Threading.Thread.Sleep((int)(Step * 1000));
			Engine.Frame(Step);
		}

		void Deliver(string path, Func<GameObject, bool> input)
		{
			GameObject go = FindPath(path);
			if (go == null)
				m_pOut.WriteLine("no such object: " + path);
			else if (!input(go))
				m_pOut.WriteLine("not clickable: " + path);
			Frame();
		}

		/// <summary> The roots that show lists: the visible screens under the UI camera, else the scene's root objects. </summary>
		public static List<Transform> Roots()
		{
			List<Transform> roots = new List<Transform>();
			if (UiMgr.ins != null)
			{
				foreach (Transform t in UiMgr.ins.transform)
					if (t.gameObject.activeSelf)
						roots.Add(t);
			}
			else
			{
				foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
					if (t.parent == null && t.gameObject.activeInHierarchy)
						roots.Add(t);
			}
			return roots;
		}

		/// <summary> Finds an object by its path from a screen's root (or a scene root), e.g. LivingRoomSceneUI/Btns/e_1. </summary>
		public static GameObject FindPath(string path)
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			List<Transform> roots = new List<Transform>();
			if (UiMgr.ins != null)
				foreach (Transform t in UiMgr.ins.transform)
					roots.Add(t);
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
				if (t.parent == null)
					roots.Add(t);
			foreach (Transform root in roots)
			{
				if (root.name != parts[0])
					continue;
				Transform found = parts.Length > 1 ? root.Find(parts[1]) : root;
				if (found != null)
					return found.gameObject;
			}
			return null;
		}

		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			foreach (Transform root in Roots())
				Show(root, root.name, sb);
			return sb.ToString();
		}

		static void Show(Transform t, string path, StringBuilder sb)
		{
			if (!t.gameObject.activeSelf)
				return;
			sb.Append(path);
			UILabel label = t.GetComponent<UILabel>();
			if (label != null) sb.Append("  label=\"").Append(label.text.Replace("\n", "\\n")).Append('"');
			UISprite sprite = t.GetComponent<UISprite>();
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append("  sprite=").Append(sprite.spriteName);
			UIInput input = t.GetComponent<UIInput>();
			if (input != null) sb.Append("  input=\"").Append(input.value).Append('"');
			UIToggle toggle = t.GetComponent<UIToggle>();
			if (toggle != null) sb.Append("  toggle=").Append(toggle.value ? "on" : "off");
			UIButton button = t.GetComponent<UIButton>();
			if (button != null) sb.Append(button.isEnabled ? "  [button]" : "  [button disabled]");
			UIProgressBar bar = t.GetComponent<UIProgressBar>();
			if (bar != null) sb.Append("  value=").Append(bar.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
			sb.Append('\n');
			foreach (Transform child in t)
				Show(child, path + "/" + child.name, sb);
		}
	}
}
