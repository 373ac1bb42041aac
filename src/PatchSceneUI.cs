/*
 * Brings downloaded asset bundles up to date and then hands off to the loading screen. Download
 * reads the last applied version from a four-byte file, then fetches version.txt, whose lines name
 * version folders with the newest last. It walks those folders from newest to oldest, reading each
 * profile.txt, so each file is taken from the newest version that lists it. Each bundle is loaded
 * through Unity's versioned cache and registered with m_pFW while a counter and bar track
 * progress. Any download error shows an alert whose button quits the application; otherwise the
 * saved version is raised and LoadingSceneUI starts loading.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class PatchSceneUI : UI 
{
	UILabel			        m_pMsg;
	UIProgressBar		    m_pBar;
	string		            m_Url = string.Empty;

	public PatchSceneUI()
	{
	}
	
	public override void Init() 
	{
		base.Init();

		m_pMsg        = Find.FindChildComponentLabel( gameObject, "Msg");
        m_pBar = Find.FindChildComponentSlider( gameObject, "ProcessBar");
		m_pMsg.text = "-";
		m_pBar.value = 0.0f;
	}
	
	public override void ResetContents()
	{
	}
	
	protected override void OnUpdate( float dt )
    {
    }

    public override void UpdateContents()
    {
        base.UpdateContents();
        // Every UpdateContents call starts a new patch run.
        m_pFW.StartCoroutine(Download());
    }

	IEnumerator Download()
	{
		// The saved version is four bytes, most significant first: bytes 00 00 01 2C give 300.
		// With no file, it stays 0.
		string pLoadPath = Application.persistentDataPath + "/finalVersion.txt";
		int iSavedVersion = 0;
		try {
			if(File.Exists(pLoadPath))
			{
				FileStream  fs = File.OpenRead(pLoadPath);
				int next = fs.ReadByte();
				iSavedVersion |= next << 24;
				next = fs.ReadByte();
				iSavedVersion |= next << 16;
				next = fs.ReadByte();
				iSavedVersion |= next << 8;
				next = fs.ReadByte();
				iSavedVersion |= next;
				fs.Close();
			}
		}
		catch (System.Exception ex) { Debug.LogException(ex); }

		WWW	www	= new WWW(m_Url + "version.txt");
		if( www.isDone == false ) 
		{
			yield return www;
		}
        if(string.IsNullOrEmpty(www.error) == false)
        {
            m_pFW.PopAlertMsgBox(
                "Patch Error- " + www.error, 
                AlertMsgBoxUI.eBtnType.OK, 
                ()=>{Application.Quit();}, 
                null);
            yield break;
        }
		List<string>	tVersion = new List<string>();
		string	pVersions = Func.GetStringFrom(www.bytes);
		// Entries are split on CRLF and trimmed. Each entry is a one-character prefix followed by
		// a number, so an entry of the form X12 parses to 12 and names the folder X12.
		Func.GetTokens(pVersions, "\r\n", tVersion);
		if(tVersion.Count > 0)
		{
			for(int i=0; i<tVersion.Count; i++)
			{
				tVersion[i] = tVersion[i].Trim();
			}
			// The last line is taken as the newest version; it is compared with the saved one at
			// the end.
			int iLastVersion = int.Parse(tVersion[tVersion.Count-1].Substring(1));
			Dictionary<string, int>			tUpdateTable	= new Dictionary<string, int>();//<파일명, 버전>
			Dictionary<string, string>		tDirNameTable	= new Dictionary<string, string>();//<파일명, 디렉토리명>
			// Walking backwards means the first sighting of a file is its newest version. A file
			// listed under 3 and 5 is recorded from folder 5, and the ContainsKey check skips the
			// older entry.
			for(int i=tVersion.Count-1; i>=0; i--)
			{
				string	pUrl = m_Url + tVersion[i] + "/profile.txt";
				www		= new WWW(pUrl);
				if(www.isDone == false ) 
				{
					yield return www;
				}
                if(string.IsNullOrEmpty(www.error) == false)
                {
                    m_pFW.PopAlertMsgBox(
                        "Patch Error- " + www.error, 
                        AlertMsgBoxUI.eBtnType.OK, 
                        ()=>{Application.Quit();}, 
                        null);
                    yield break;
                }
				List<string>	tUpdate = new List<string>();
				string	pContext    = Func.GetStringFrom(www.bytes);
				Func.GetTokens(pContext, "\n", tUpdate);
				int iVersion = int.Parse(tVersion[i].Substring(1));
				for(int j=0; j<tUpdate.Count; j++)
				{
					// Each profile line starts with the file name followed by a comma; only the
					// part before the comma is used.
					int iPos = tUpdate[j].IndexOf(",");
					string pFileName = tUpdate[j].Substring(0, iPos);
					if(tUpdateTable.ContainsKey(pFileName) == true) continue;
					tUpdateTable.Add(pFileName, iVersion);
					tDirNameTable.Add(pFileName, tVersion[i]);
				}
			}

			int iTotalCount = tUpdateTable.Count;
			int iUpdatedCount = 0;
			{
				m_pMsg.text = iUpdatedCount.ToString() + " / " + iTotalCount;
			}

			foreach(KeyValuePair<string, int> pair in tUpdateTable)
			{
				string	pUrl = m_Url + tDirNameTable[pair.Key] + "/" + pair.Key ;
				// The version number is passed as the cache version, so an already-cached bundle
				// of that version is reused instead of downloaded again.
				www			= WWW.LoadFromCacheOrDownload(pUrl, pair.Value);
				if(www.isDone == false ) 
				{
					yield return www;
				}
                if(string.IsNullOrEmpty(www.error) == false)
                {
                    m_pFW.PopAlertMsgBox(
                        "Patch Error- " + www.error, 
                        AlertMsgBoxUI.eBtnType.OK, 
                        ()=>{Application.Quit();}, 
                        null);
                    yield break;
                }
				int iIndex = pair.Key.IndexOf(".");
				// The bundle is registered under the name up to the first dot, so "ui.bundle" is
				// added as "ui".
				string pFileName = pair.Key.Substring(0, iIndex);
				m_pFW.AddAssetBundle(pFileName, www.assetBundle);

				iUpdatedCount++;
				{
					m_pMsg.text = iUpdatedCount.ToString() + " / " + iTotalCount;
					// The total is at least 1 inside this loop, so the ratio cannot divide by
					// zero. With 2 of 4 files done, the bar shows 0.5.
					m_pBar.value = (float)iUpdatedCount / (float)iTotalCount;
				}
				Caching.MarkAsUsed(pUrl, pair.Value);
				// Pauses 0.1 seconds after each file before fetching the next one.
				yield return new WaitForSeconds(0.1f);
			}
			{
				// The saved version only moves forward. The same four big-endian bytes are written
				// back, overwriting the old value in place.
				if(iLastVersion > iSavedVersion)
				{
					string  pPath = Application.persistentDataPath + "/finalVersion.txt";
					FileStream fs = null;
					if(File.Exists(pPath))
					{
						fs = File.OpenWrite(pPath);
					}
					else
					{
						fs = File.Create(pPath);
					}
					
					byte next = (byte)((iLastVersion >> 24) & 0xff);
					fs.WriteByte(next);
					next = (byte)((iLastVersion >> 16) & 0xff);
					fs.WriteByte(next);
					next = (byte)((iLastVersion >> 8) & 0xff);
					fs.WriteByte(next);
					next = (byte)((iLastVersion >> 0) & 0xff);
					fs.WriteByte(next);
					fs.Close();
				}
				
			}
			{
				m_pMsg.text = "Finish";
				m_pBar.value = 1.0f;
			}
		}
		else
		{
			Debug.LogError("Patch pass");
		}
		// Both the normal and empty-list paths reach this hand-off; the error paths above end the
		// coroutine first and never open the loading screen.
		SetVisible(false);
		
		LoadingSceneUI pUI = UiMgr.ins.Get(eUI.LoadingSceneUI) as LoadingSceneUI;
		pUI.UpdateContents();
		pUI.SetVisible(true);
		pUI.StartLoad();
	}
};
