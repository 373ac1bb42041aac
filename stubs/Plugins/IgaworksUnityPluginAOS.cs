// Stand-in for the Igaworks (IGAW) Unity plug-in for Android: the static facade with Common
// (sessions), Adpopcorn (offerwall) and LiveOps (push). Calls are logged; client push events are
// recorded in Pushes (id -> text) until cancelled. The offerwall shows nothing: it is "closed" at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IgaworksUnityPluginAOS
{
	public delegate void onReceiveRegistrationId(string regId);

	static public Action					OnClosedOfferwallPage;
	static public onReceiveRegistrationId	OnReceiveRegistrationId;
	static public Dictionary<int, string>	Pushes	= new Dictionary<int, string>();

	static void Log(string s) { Debug.Log("Igaworks: " + s); }

	static public void InitPlugin() { Log("InitPlugin"); }

	static public class Common
	{
		static public void startApplication() { Log("startApplication"); }
		static public void startSession() { Log("startSession"); }
		static public void endSession() { Log("endSession"); }
		static public void setUserId(string userId) { Log("setUserId " + userId); }
	}

	static public class Adpopcorn
	{
		static public void setClientRewardEventListener() { }
		static public void setAdpopcornOfferwallEventListener() { }
		static public void setSensorLandscapeEnable(bool enable) { }
		static public void getClientPendingRewardItems() { Log("getClientPendingRewardItems"); }

		static public void openOfferwall()
		{
			Log("openOfferwall");
			if (OnClosedOfferwallPage != null) OnClosedOfferwallPage();
		}
	}

	static public class LiveOps
	{
		static public void initialize() { Log("LiveOps.initialize"); }
		static public void initialize(string senderId) { Log("LiveOps.initialize " + senderId); }
		static public void resume() { }
		static public void setNotificationIconStyle(string smallIcon, string largeIcon, string color) { }
		static public void setRegistrationIdEventListener() { }
		static public void enableService(bool enable) { Log("LiveOps.enableService " + enable); }
		static public void flushTargetingData() { }
		static public void setTargetingData(string userGroup, int userData) { Log(userGroup + "=" + userData); }
		static public void setTargetingData(string userGroup, long userData) { Log(userGroup + "=" + userData); }
		static public void setTargetingData(string userGroup, float userData) { Log(userGroup + "=" + userData); }
		static public void setTargetingData(string userGroup, bool userData) { Log(userGroup + "=" + userData); }
		static public void setTargetingData(string userGroup, string userData) { Log(userGroup + "=" + userData); }

		static public void setNormalClientPushEvent(long second, string contentText, int eventId, bool alwaysIsShown)
		{
			Pushes[eventId] = second + "s: " + contentText;
		}

		static public void setBigTextClientPushEvent(long second, string contentText, string bigContentTitle, string bigText, string summaryText, int eventId, bool alwaysIsShown)
		{
			Pushes[eventId] = second + "s: " + contentText;
		}

		static public void cancelClientPushEvent(int eventId) { Pushes.Remove(eventId); }
	}
}

namespace IgaworksUnityAOS
{
	// The Java-side listener wrapper; it only holds the game's listener, which nothing calls here.
	public class AJPLiveOpsPopupUnityEventListener
	{
		public object listener;

		public AJPLiveOpsPopupUnityEventListener(object listener) { this.listener = listener; }
	}
}

namespace com.igaworks.unity.plugin
{
	// The Java popup event manager that AndroidJavaObject creates with (activity, listener).
	public class IgawLiveOpsPopupEventManager
	{
		public IgawLiveOpsPopupEventManager(object activity, object listener) { }
	}
}
