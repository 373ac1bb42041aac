/*
 * Builds the Java popup event manager against UnityPlayer's current activity, wrapping the C#
 * listener in an AJPLiveOpsPopupUnityEventListener proxy so the Java side can call it.
 */
using IgaworksUnityAOS.IgawLiveOpsPopupEventManager;
using UnityEngine;

namespace IgaworksUnityAOS
{
	internal class LiveOpsPopupEventManagerPlugin
	{
        /// <summary>
        /// Holds the only reference to the Java manager created in the constructor.
        /// </summary>
        private AndroidJavaObject popupEventMgrAndroidObject;

        public LiveOpsPopupEventManagerPlugin(IgawLiveOpsPopupUnityEventListener listener)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            popupEventMgrAndroidObject = new AndroidJavaObject("com.igaworks.unity.plugin.IgawLiveOpsPopupEventManager", activity,  new AJPLiveOpsPopupUnityEventListener(listener));
        }
	}
}
