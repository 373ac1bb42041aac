using UnityEngine;

#if UNITY_ANDROID
public class AdmobViewManager
{
	AndroidJavaObject plugin;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;
	private bool m_IsSetup;
	private bool m_IsShowAD;
	private string m_pPublisherId = "Your admob publisher id";
	private string m_pTestDeviceId = "test device id";
	private float m_fRefreshSec = 30;
	private bool m_IsRun = true;
	private string m_pFullPublisherId = "Your admob cpc publisher id";
	
	// Use this for initialization
	public AdmobViewManager()
	{
		plugin = new AndroidJavaObject("com.playservice.AdmobViewManager");
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}
	public void SetPublisherId(string pID)
	{
		m_pPublisherId = pID;
	}
	public string GetPublisherID()
	{
		return m_pPublisherId;
	}
	public string GetTestDeviceID()
	{
		return m_pTestDeviceId;
	}
	public bool IsShowAD()
	{
		return m_IsShowAD;
	}
	public float GetRefreshSec()
	{
		return m_fRefreshSec;
	}
	public bool IsRun()
	{
		return m_IsRun;
	}
	public void SetBannerPosToTop()
	{
		plugin.Call("SetBannerPosToTop", activity);
	}
	
	public void SetBannerPosToBottom()
	{
		plugin.Call("SetBannerPosToBottom", activity);
	}
	public void HideOrShowAds(bool isShow)
	{
		plugin.Call("hideOrShowBanner", activity, isShow);
	}
	public void SetupAd()
	{
		m_IsSetup = true;
		plugin.Call("showAds", activity, m_pPublisherId, m_pTestDeviceId);
	}
	public bool IsSetupAd()
	{
		return m_IsSetup;
	}
	public void Delete()
	{
		plugin.Call("Delete", activity);
	}
	
	public void SetFullPublisherId(string pID)
	{
		m_pFullPublisherId = pID;
	}
	public void ShowFullAds()
	{
		plugin.Call("ShowFullAds", activity, m_pFullPublisherId);
	}
}
#endif
#if UNITY_ANDROID
public class Alarm
{
	AndroidJavaObject plugin;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;
	
	public Alarm()
	{
		plugin = new AndroidJavaObject("com.playservice.Alarm");
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}
	public void Init()
	{
		plugin.Call("Init", activity);
	}
	public void SetGranulationAlarm(define.eNeed e, long lAfterSec, string pTitle, string pMsg,string pIconPath)
	{
		switch(e)
		{
		case define.eNeed.CLEAN:
			plugin.Call("ScheduleClean", activity, pTitle,pMsg,pIconPath, lAfterSec);
			break;
		case define.eNeed.MEAL:
			plugin.Call("ScheduleMeal", activity, pTitle,pMsg,pIconPath, lAfterSec);
			break;
		case define.eNeed.SLEEP:
			plugin.Call("ScheduleSleep", activity, pTitle,pMsg,pIconPath, lAfterSec);
			break;
		case define.eNeed.TOILET:
			plugin.Call("ScheduleToilet", activity, pTitle,pMsg,pIconPath, lAfterSec);
			break;
		}
	}
	public void RemoveGranulationAlarms()
	{
		plugin.Call("RemoveGranulationAlarms", activity);
	}
	public void RemovePropAlarms()
	{
		plugin.Call("RemovePropAlarms", activity);
	}
	public void RemoveHappyAlarm()
	{
		plugin.Call("RemoveHappyAlarms", activity);
	}
	public void SetPropAlarm(define.eProp e, int iIndex, long lAfterSec, string pTitle, string pMsg,string pIconPath)
	{
		switch(e)
		{
		case define.eProp.DISHWASHER:
			plugin.Call("ScheduleDishWasher", activity, iIndex, pTitle,pMsg,pIconPath, lAfterSec);
			break;
		case define.eProp.INDUCTION:
			plugin.Call("ScheduleInduction", activity, iIndex, pTitle,pMsg,pIconPath, lAfterSec);
			break;
		case define.eProp.RANGE:
			plugin.Call("ScheduleRange", activity, iIndex, pTitle,pMsg,pIconPath, lAfterSec);
			break;
		case define.eProp.SINK:
			plugin.Call("ScheduleSink", activity, iIndex, pTitle,pMsg,pIconPath, lAfterSec);
			break;
		case define.eProp.WASHER:
			plugin.Call("ScheduleWasher", activity, iIndex, pTitle,pMsg,pIconPath, lAfterSec);
			break;
		}
	}
	public void SetHappyAlarm(long lAfterSec, string pTitle, string pMsg,string pIconPath)
	{
		plugin.Call("ScheduleHappy", activity, pTitle,pMsg,pIconPath, lAfterSec);
	}
	
	public void Init_Notification()
	{
	}
	public void SetNotification_IOS(int id, string ticker, string title, string body, int second)
	{
	}
	public void CancelNotification_IOS(int index)
	{
	}
	public void CancelAllNotification_IOS()
	{
	}
}
#endif
#if UNITY_ANDROID
public class FileExplore
{
	AndroidJavaObject plugin;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;
	
	public FileExplore()
	{
		plugin = new AndroidJavaObject("com.playservice.FileExplore");
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}
	public void SetDefaultPathToCurrentPath()
	{
		plugin.Call("SetDefaultPathToCurrentPath",activity);
	}
	public string GetDefaultPath()
	{
		string rValue = string.Empty;
		rValue = plugin.Call<string>("GetDefaultPath",activity);
		return rValue;
	}

	public string GetDownloadFolderPath()
	{
		string rValue = string.Empty;
		rValue = plugin.Call<string>("GetDownloadFolderPath",activity); 
		return rValue;
	}
	
	public string GetMusicFolderPath()
	{
		string rValue = string.Empty;
		rValue = plugin.Call<string>("GetMusicFolderPath",activity);
		return rValue;
	}

    public string GetCameraFolderPath()
    {
        string rValue = string.Empty;
        rValue = plugin.Call<string>("GetCameraFolderPath", activity);
        return rValue;
    }
	
	public void SetCurrentPath(string pPath)
	{
		plugin.Call("SetCurrentPath",activity,pPath);
	}
	public string GetCurrentPath()
	{
		string rValue = string.Empty;
		rValue = plugin.Call<string>("GetCurrentPath",activity);
		return rValue;
	}
	public void Open()
	{
		plugin.Call("Open",activity);
	}
	public int GetFileCount()
	{
		int rValue = 0;
		rValue = plugin.Call<int>("GetFileCount",activity);
		return rValue;
	}

	public string[] GetFileNameList()
	{
		string[] rValue = null;
		rValue = plugin.Call<string[]>("GetFileNameList",activity);
		return rValue;
	}

	public string[] GetFilePathList()
	{
		string[] rValue = null;
		rValue = plugin.Call<string[]>("GetFilePathList",activity);
		return rValue;
	}

	public byte[] GetFileTypeList()
	{
		byte[] rValue = null;
		rValue = plugin.Call<byte[]>("GetFileTypeList",activity);
		return rValue;
	}
	public bool IsExistDirectory(string pPath)
	{
		bool rValue = false;
		rValue = plugin.Call<bool>("IsExistDirectory",activity,pPath);
		return rValue;
	}
	public bool IsExistFile(string pPath)
	{
		bool rValue = false;
		rValue = plugin.Call<bool>("IsExistFile",activity,pPath);
		return rValue;
	}
}
#endif
#if UNITY_ANDROID
public class GCM
{
	AndroidJavaObject plugin;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;
	
	public GCM()
	{
		plugin = new AndroidJavaObject("com.playservice.GCM");
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}
	public void Init(string pAccount)
	{
		plugin.Call("Init", activity, pAccount);
	}
	public void RemoveNotis()
	{
		plugin.Call("RemoveNotis", activity);
	}
	public void SetDiable()
	{
		plugin.Call("SetDiable", activity);
	}
	public bool IsActive()
	{
		bool rValue = true;
		rValue = plugin.Call<bool>("IsActive", activity);
		return rValue;
	}
}
#endif
#if UNITY_ANDROID
public class MoveUrl
{
	AndroidJavaObject plugin;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;
	
	public MoveUrl()
	{
		plugin = new AndroidJavaObject("com.playservice.UrlMove");
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}
	public void MoveToUrl(string url)
	{
		plugin.Call("MoveToUrl", activity, url);
	}
}
#endif
#if UNITY_ANDROID
public class LandatixAd
{
	AndroidJavaObject plugin;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;
	
	public LandatixAd()
	{
		plugin = new AndroidJavaObject("com.playservice.LandatixAd");
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}
	public void Show(string pUrl)
	{
		plugin.Call("Show", activity, pUrl);
	}
}
#endif
#if UNITY_ANDROID
public class PlayCenter
{
    AndroidJavaObject mPlugin;
    AndroidJavaObject mActivity;

    public PlayCenter()
    {
        this.mPlugin = new AndroidJavaObject("com.playservice.PlayService");
        AndroidJavaClass pUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        this.mActivity = pUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }
    public void Init()
    {
		mPlugin.Call("Init", mActivity);
    }
    public void Login(System.Action<bool, string> pCallback)
    {
        Debug.Log("PlayService.Login");
        pCallback(true, null);
    }
    public void Delete()
    {
        mPlugin.Call("Delete", mActivity);
    }
    public string GetId()
    {
        string rValue = string.Empty;
        rValue = mPlugin.Call<string>("GetCurrentEmail", mActivity);
        Debug.Log("PlayService.GetId : " + rValue);
        return rValue;
    }
}
#endif
#if UNITY_ANDROID
public class VungleAd
{
	AndroidJavaObject plugin;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;

	public VungleAd ()
	{
		plugin = new AndroidJavaObject ("com.playservice.VungleAd");
		unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
	}
	public void Init(string pAppId)
	{
		plugin.Call ("Init",activity, pAppId);
	}
	public void OnPause()
	{
		plugin.Call ("OnPause",activity);
	}
	public void OnResume()
	{
		plugin.Call ("OnResume", activity);
	}
	public void Show()
	{
		plugin.Call ("Show", activity);
	}
	public bool IsPlayable()
	{
		bool rValue = true;
		rValue = plugin.Call<bool>("IsPlayable", activity);
		return rValue;
	}
}
#endif
