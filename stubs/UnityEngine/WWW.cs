// Stand-in for UnityEngine's WWW (a real HTTP GET with HttpClient on a background task, so it
// honours HTTP_PROXY; file:// URLs read the local file), AssetBundle (the server stand-in serves
// bundles as ZIP files whose entries are asset paths) and Caching (versions remembered in memory).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
		volatile bool m_bDone;
		byte[] m_aBytes = new byte[0];
		string m_strError;
		string m_strText;
		Texture2D m_pTexture;
		AssetBundle m_pBundle;

		public string url { get; private set; }
		public WWW(string url)
		{
			this.url = url;
			Task.Run(Fetch);
		}
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW w = new WWW(url);
			Caching.s_dicVersions[url] = version;
			return w;
		}

		async Task Fetch()
		{
			try
			{
				if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
				{
					string p = url.Substring(5);
					while (p.StartsWith("//")) p = p.Substring(1);
					m_aBytes = File.ReadAllBytes(Uri.UnescapeDataString(p));
				}
				else
				{
					using (HttpResponseMessage r = await s_http.GetAsync(url))
					{
						m_aBytes = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) m_strError = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
			}
			catch (Exception e) { m_strError = e.InnerException != null ? e.InnerException.Message : e.Message; }
			m_bDone = true;
		}

		public bool isDone { get { return m_bDone; } }
		/// <summary>
		/// Jumps from 0 to 1 when the fetch ends; Unity's progress rises by fractions during the
		/// download.
		/// </summary>
		public float progress { get { return m_bDone ? 1f : 0f; } }
		public string error { get { return m_bDone ? m_strError : null; } }
		public byte[] bytes { get { return m_bDone ? m_aBytes : new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { return m_bDone ? (m_strText ?? (m_strText = TextAsset.Decode(m_aBytes))) : ""; } }
		public Texture2D texture
		{
			get
			{
				if (m_pTexture == null) { m_pTexture = new Texture2D(2, 2) { name = Path.GetFileName(url ?? "") }; m_pTexture.LoadImage(bytes); }
				return m_pTexture;
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (m_pBundle == null && m_bDone && m_strError == null)
				{
					m_pBundle = AssetBundle.LoadFromMemory(m_aBytes);
					if (m_pBundle != null) m_pBundle.name = Path.GetFileName(url);
				}
				return m_pBundle;
			}
		}
		/// <summary>
		/// Does nothing, so a running fetch goes on; Unity's Dispose aborts the download and frees
		/// it.
		/// </summary>
		public void Dispose() { }
	}

	public class AssetBundle : Object
	{
		Dictionary<string, byte[]> m_dicEntries = new Dictionary<string, byte[]>();	// entry path -> bytes
		Dictionary<string, string> m_dicKeys = new Dictionary<string, string>();	// lower-case path / path without extension / file name -> entry
		Dictionary<string, Object> m_dicLoaded = new Dictionary<string, Object>();

		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			try
			{
				AssetBundle b = new AssetBundle();
				using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (e.FullName.EndsWith("/")) continue;
						MemoryStream ms = new MemoryStream();
						using (Stream s = e.Open()) s.CopyTo(ms);
						string p = e.FullName.Replace('\\', '/');
						b.m_dicEntries[p] = ms.ToArray();
						string noExt = p.Substring(0, p.Length - Path.GetExtension(p).Length);
						foreach (string k in new[] { p, noExt, Path.GetFileName(p), Path.GetFileName(noExt) })
							if (!b.m_dicKeys.ContainsKey(k.ToLowerInvariant())) b.m_dicKeys[k.ToLowerInvariant()] = p;
					}
				return b;
			}
			catch (Exception e) { Debug.LogError("Failed to decompress data for the AssetBundle: " + e.Message); return null; }
		}

		string Entry(string name)
		{
			if (name == null) return null;
			string k = name.Replace('\\', '/').Trim('/').ToLowerInvariant(), e;
			if (m_dicKeys.TryGetValue(k, out e)) return e;
			if (k.StartsWith("assets/") && m_dicKeys.TryGetValue(k.Substring(7), out e)) return e;
			return m_dicKeys.TryGetValue(Path.GetFileName(k), out e) ? e : null;
		}

		public bool Contains(string name) { return Entry(name) != null; }
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
		public Object LoadAsset(string name, Type type)
		{
			string e = Entry(name);
			if (e == null) return null;
			string ext = Path.GetExtension(e).ToLowerInvariant(), stem = Path.GetFileNameWithoutExtension(e);
			Object o;
			if (ext == ".view")
			{
				if (!m_dicLoaded.TryGetValue(e, out o) || o == null) m_dicLoaded[e] = o = ViewLoader.Load(TextAsset.Decode(m_dicEntries[e]), stem, e);
				if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)o).GetComponent(type);
				return type.IsInstanceOfType(o) ? o : null;
			}
			if (ext == ".txt" || ext == ".xml" || ext == ".bytes")
				return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(stem, m_dicEntries[e]) : null;
			if (type == typeof(Object))
			{
				if (ext == ".png" || ext == ".jpg") { Texture2D t = new Texture2D(2, 2) { name = stem }; t.LoadImage(m_dicEntries[e]); return t; }
				if (ext == ".wav" || ext == ".mp3" || ext == ".ogg") return new AudioClip { name = stem };
				if (ext == ".anim") return new AnimationClip { name = stem };
				if (ext == ".mat") return new Material((Shader)null) { name = stem };
				return null;
			}
			return Resources.Placeholder(type, stem);
		}
		public Object[] LoadAssetWithSubAssets(string name) { return LoadAssetWithSubAssets(name, typeof(Object)); }
		/// <summary>
		/// Gives at most the main asset and never any sub-assets, unlike Unity.
		/// </summary>
		public T[] LoadAssetWithSubAssets<T>(string name) where T : Object
		{
			Object o = LoadAsset(name, typeof(T));
			return o == null ? new T[0] : new[] { (T)o };
		}
		public Object[] LoadAssetWithSubAssets(string name, Type type)
		{
			Object o = LoadAsset(name, type);
			return o == null ? new Object[0] : new[] { o };
		}
		public Object[] LoadAllAssets(Type type)
		{
			List<Object> l = new List<Object>();
			foreach (string e in m_dicEntries.Keys)
			{
				Object o = LoadAsset(e, type);
				if (o != null && type.IsInstanceOfType(o)) l.Add(o);
			}
			return l.ToArray();
		}
	}

	public static class Caching
	{
		internal static Dictionary<string, int> s_dicVersions = new Dictionary<string, int>();
		public static bool ready { get { return true; } }
		/// <summary>
		/// Always 0 here; Unity reports the bytes the cache holds on disk.
		/// </summary>
		public static long spaceOccupied { get { return 0; } }
		public static bool CleanCache() { s_dicVersions.Clear(); return true; }
		public static bool IsVersionCached(string url, int version) { int v; return s_dicVersions.TryGetValue(url, out v) && v == version; }
		/// <summary>
		/// Only checks the version; Unity also refreshes the entry's last-used time.
		/// </summary>
		public static bool MarkAsUsed(string url, int version) { return IsVersionCached(url, version); }
		internal static void Reset() { s_dicVersions.Clear(); }
	}
}
