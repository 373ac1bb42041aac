// Stand-ins for the device ad plug-ins com.playservice.VungleAd, LandatixAd and AdmobViewManager. No ad
// is shown: Vungle is always playable, and Show reports the ad finished at once the way the Java
// plug-ins do, by UnitySendMessage to the "Framework" object (OnFinishVungleAd / OnFinishLandatixAd).
using UnityEngine;

namespace com.playservice
{
	static class UnityMessage
	{
		static public void Send(string objName, string method, string msg)
		{
			GameObject go = GameObject.Find(objName);
			if (go != null) go.SendMessage(method, msg, SendMessageOptions.DontRequireReceiver);
			else Debug.LogWarning("UnitySendMessage: no object " + objName + " for " + method);
		}
	}

	public class VungleAd
	{
		public void Init(object activity, string appId) { }
		public void OnPause(object activity) { }
		public void OnResume(object activity) { }
		public bool IsPlayable(object activity) { return true; }

		public void Show(object activity)
		{
			Debug.Log("VungleAd.Show");
			UnityMessage.Send("Framework", "OnFinishVungleAd", "");
		}
	}

	public class LandatixAd
	{
		public void Show(object activity, string url)
		{
			Debug.Log("LandatixAd.Show " + url);
			UnityMessage.Send("Framework", "OnFinishLandatixAd", "");
		}
	}

	public class AdmobViewManager
	{
		public void SetBannerPosToTop(object activity) { }
		public void SetBannerPosToBottom(object activity) { }
		public void hideOrShowBanner(object activity, bool isShow) { }
		public void showAds(object activity, string publisherId, string testDeviceId) { }
		public void Delete(object activity) { }
		public void ShowFullAds(object activity, string publisherId) { }
	}
}
