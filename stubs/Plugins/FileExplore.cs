// Stand-in for the device plug-in com.playservice.FileExplore: lists a folder's entries (path, name,
// type 0 = file, 1 = folder). The device folders are folders under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace com.playservice
{
	public class FileExplore
	{
		string			m_pCurrentPath;
		List<string>	m_tPaths	= new List<string>();
		List<byte>		m_tTypes	= new List<byte>();

		static string Folder(string sub) { return (Application.persistentDataPath + sub).Replace('\\', '/'); }

		public string GetDefaultPath(object activity) { return Folder(""); }
		public string GetDownloadFolderPath(object activity) { return Folder("/Download"); }
		public string GetMusicFolderPath(object activity) { return Folder("/Music"); }
		public string GetCameraFolderPath(object activity) { return Folder("/DCIM/Camera"); }
		public void SetDefaultPathToCurrentPath(object activity) { m_pCurrentPath = Folder(""); }
		public void SetCurrentPath(object activity, string path) { m_pCurrentPath = path; }
		public string GetCurrentPath(object activity) { return m_pCurrentPath; }

		public void Open(object activity)
		{
			m_tPaths.Clear();
			m_tTypes.Clear();
			if (m_pCurrentPath == null || !Directory.Exists(m_pCurrentPath)) return;
			foreach (string d in Directory.GetDirectories(m_pCurrentPath)) Add(d, 1);
			foreach (string f in Directory.GetFiles(m_pCurrentPath)) Add(f, 0);
		}

		void Add(string path, byte type)
		{
			m_tPaths.Add(path.Replace('\\', '/'));
			m_tTypes.Add(type);
		}

		public int GetFileCount(object activity) { return m_tPaths.Count; }
		public string[] GetFilePathList(object activity) { return m_tPaths.ToArray(); }
		public byte[] GetFileTypeList(object activity) { return m_tTypes.ToArray(); }
		public bool IsExistDirectory(object activity, string path) { return Directory.Exists(path); }
		public bool IsExistFile(object activity, string path) { return File.Exists(path); }

		public string[] GetFileNameList(object activity)
		{
			return m_tPaths.ConvertAll(p => p.Substring(p.LastIndexOf('/') + 1)).ToArray();
		}
	}
}
